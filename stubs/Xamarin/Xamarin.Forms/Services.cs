// Stand-in for Xamarin.Forms (nothing is drawn): MessagingCenter, DependencyService, Device and Command.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Xamarin.Forms
{
    /// <summary>
    /// Messaging, service lookup, main-thread dispatch, timers and commands, kept in static lists
    /// under locks. MessagingCenter holds subscribers strongly, whereas XF holds them weakly, so a
    /// subscriber stays reachable until Unsubscribe or ClearSubscribers.
    /// </summary>
    public static class MessagingCenter
    {
        sealed class Subscription
        {
            internal object Subscriber;
            internal string Message;
            internal Type SenderType;
            internal Type ArgsType;
            internal object Source;
            internal Action<object, object> Callback;
        }

        static readonly List<Subscription> subscriptions = new List<Subscription>();

        public static void Send<TSender>(TSender sender, string message) where TSender : class
        {
            if (sender == null) throw new ArgumentNullException(nameof(sender));
            Deliver(sender, message, typeof(TSender), null, null);
        }

        public static void Subscribe<TSender>(object subscriber, string message, Action<TSender> callback, TSender source = null) where TSender : class
        {
            if (callback == null) throw new ArgumentNullException(nameof(callback));
            Add(subscriber, message, typeof(TSender), null, source, (sender, args) => callback((TSender)sender));
        }

        public static void Unsubscribe<TSender>(object subscriber, string message) where TSender : class
        {
            if (subscriber == null) throw new ArgumentNullException(nameof(subscriber));
            if (message == null) throw new ArgumentNullException(nameof(message));
            lock (subscriptions)
                subscriptions.RemoveAll(s => s.Subscriber == subscriber && s.Message == message && s.SenderType == typeof(TSender) && s.ArgsType == null);
        }

        // The real one has this for its own tests: a test's new App starts with no subscriber left over.
        public static void ClearSubscribers()
        {
            lock (subscriptions)
                subscriptions.Clear();
        }

        static void Add(object subscriber, string message, Type senderType, Type argsType, object source, Action<object, object> callback)
        {
            if (subscriber == null) throw new ArgumentNullException(nameof(subscriber));
            if (message == null) throw new ArgumentNullException(nameof(message));
            lock (subscriptions)
            {
                subscriptions.Add(new Subscription { Subscriber = subscriber, Message = message, SenderType = senderType, ArgsType = argsType, Source = source, Callback = callback });
            }
        }

        static void Deliver(object sender, string message, Type senderType, Type argsType, object args)
        {
            if (message == null) throw new ArgumentNullException(nameof(message));
            List<Subscription> matching;
            lock (subscriptions)
            {
                matching = subscriptions.Where(s => s.Message == message && s.SenderType == senderType && s.ArgsType == argsType).ToList();
            }
            foreach (Subscription subscription in matching)
            {
                bool stillSubscribed;
                lock (subscriptions) stillSubscribed = subscriptions.Contains(subscription);
                if (stillSubscribed && (subscription.Source == null || subscription.Source == sender)) subscription.Callback(sender, args);
            }
        }
    }

    public enum DependencyFetchTarget
    {
        /// <summary>
        /// Only GlobalInstance exists here; XF also has NewInstance, which makes a new object on
        /// each Get.
        /// </summary>
        GlobalInstance,
    }

    public static class DependencyService
    {
        sealed class Implementation
        {
            internal Type Type;
            internal object GlobalInstance;
        }

        static readonly object gate = new object();
        /// <summary>
        /// Nothing in this stub adds to this list, so Get finds only types given to Register or
        /// RegisterSingleton, whereas XF also finds classes named by the assembly-level Dependency
        /// attribute.
        /// </summary>
        static readonly List<Type> registeredTypes = new List<Type>();
        static readonly Dictionary<Type, Implementation> implementations = new Dictionary<Type, Implementation>();

        // null when nothing registered implements T (as in XF).
        public static T Get<T>(DependencyFetchTarget fetchTarget = DependencyFetchTarget.GlobalInstance) where T : class
        {
            Implementation implementation;
            lock (gate)
            {
                if (!implementations.TryGetValue(typeof(T), out implementation))
                {
                    Type type = registeredTypes.FirstOrDefault(t => typeof(T).IsAssignableFrom(t));
                    implementation = type == null ? null : new Implementation { Type = type };
                    implementations[typeof(T)] = implementation;
                }
                if (implementation == null) return null;
                if (fetchTarget == DependencyFetchTarget.GlobalInstance)
                {
                    if (implementation.GlobalInstance == null) implementation.GlobalInstance = Activator.CreateInstance(implementation.Type);
                    return (T)implementation.GlobalInstance;
                }
            }
            return (T)Activator.CreateInstance(implementation.Type);
        }

        public static void Register<T, TImpl>() where T : class where TImpl : class, T
        {
            lock (gate) implementations[typeof(T)] = new Implementation { Type = typeof(TImpl) };
        }

        public static void RegisterSingleton<T>(T instance) where T : class
        {
            lock (gate) implementations[typeof(T)] = new Implementation { Type = instance.GetType(), GlobalInstance = instance };
        }
    }

    public static class Device
    {
        public const string Android = "Android";

        static readonly HashSet<Timer> timers = new HashSet<Timer>();

        /// <summary>
        /// Always Android here; XF reports the platform the app runs on.
        /// </summary>
        public static string RuntimePlatform => Android;

        // The action runs at once, on the caller's thread, as the phone's main thread: one piece of
        // main-thread work at a time, and the continuations of its awaits come back to it.
        public static void BeginInvokeOnMainThread(Action action)
        {
            MainThread.Run(action);
        }

        // The same for async work: it starts at once and its task is handed back.
        public static Task InvokeOnMainThreadAsync(Func<Task> funcTask)
        {
            Task task = null;
            MainThread.Run(() => task = funcTask());
            return task;
        }

        // The main thread's context: what is posted to it runs on a pool thread, but never beside other main-thread work.
        sealed class MainThread : SynchronizationContext
        {
            static readonly MainThread instance = new MainThread();
            static readonly object gate = new object();

            public override void Post(SendOrPostCallback callback, object state)
            {
                ThreadPool.QueueUserWorkItem(_ => Run(() => callback(state)));
            }

            public override void Send(SendOrPostCallback callback, object state)
            {
                Run(() => callback(state));
            }

            public static void Run(Action action)
            {
                lock (gate)
                {
                    SynchronizationContext previous = Current;
                    SetSynchronizationContext(instance);
                    try
                    {
                        action();
                    }
                    finally
                    {
                        SetSynchronizationContext(previous);
                    }
                }
            }
        }

        // A real timer: the callback runs every interval until it returns false.
        public static void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            if (callback == null) throw new ArgumentNullException(nameof(callback));
            Timer timer = null;
            // The callback runs on a thread-pool thread, outside MainThread.Run, whereas XF on
            // Android runs it on the main thread.
            timer = new Timer(state =>
            {
                bool again = false;
                try
                {
                    again = callback();
                }
                catch (Exception exception)
                {
                    Console.Error.WriteLine("Device.StartTimer callback failed: " + exception);
                }
                lock (timers)
                {
                    if (again) timer.Change(interval, Timeout.InfiniteTimeSpan);
                    else if (timers.Remove(timer)) timer.Dispose();
                }
            });
            lock (timers)
            {
                timers.Add(timer);
                timer.Change(interval, Timeout.InfiniteTimeSpan);
            }
        }

        // Android's sizes for the named font sizes.
        public static double GetNamedSize(NamedSize size, Type targetElementType)
        {
            switch (size)
            {
                case NamedSize.Micro: return 10;
                case NamedSize.Small: return 14;
                case NamedSize.Medium: return 17;
                case NamedSize.Large: return 22;
                case NamedSize.Body: return 16;
                case NamedSize.Header: return 96;
                case NamedSize.Title: return 24;
                case NamedSize.Subtitle: return 16;
                case NamedSize.Caption: return 12;
                default: return 14;
            }
        }

        public static double GetNamedSize(NamedSize size, Element targetElement) => GetNamedSize(size, targetElement?.GetType());
    }

    public class Command : ICommand
    {
        readonly Action<object> execute;
        readonly Func<object, bool> canExecute;

        public Command(Action<object> execute)
        {
            this.execute = execute ?? throw new ArgumentNullException(nameof(execute));
        }

        public Command(Action execute) : this(execute == null ? null : (Action<object>)(parameter => execute()))
        {
        }

        public Command(Action<object> execute, Func<object, bool> canExecute) : this(execute)
        {
            this.canExecute = canExecute ?? throw new ArgumentNullException(nameof(canExecute));
        }

        public Command(Action execute, Func<bool> canExecute) : this(execute)
        {
            if (canExecute == null) throw new ArgumentNullException(nameof(canExecute));
            this.canExecute = parameter => canExecute();
        }

        /// <summary>
        /// Nothing raises this here, since there is no ChangeCanExecute, which XF's Command uses to
        /// raise it.
        /// </summary>
        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter) => canExecute == null || canExecute(parameter);

        // Runs the action at once, on the caller's thread.
        public void Execute(object parameter) => execute(parameter);
    }
}
