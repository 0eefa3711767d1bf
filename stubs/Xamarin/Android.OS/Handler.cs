// Stand-in for Android.OS (Mono.Android): Handler on the main Looper, posting an action after a delay
// (a real timer; the action runs through Device.BeginInvokeOnMainThread), and its Java.Lang.Object base.
using System;
using System.Collections.Generic;
using System.Threading;

namespace Java.Lang
{
    public class Object : IDisposable
    {
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
        }
    }
}

namespace Android.OS
{
    public class Looper : Java.Lang.Object
    {
        public static Looper MainLooper { get; } = new Looper();
    }

    public class Handler : Java.Lang.Object
    {
        // Timers not yet fired; held so they are not collected. Disposing the handler does not cancel them (as on Android).
        static readonly HashSet<Timer> pending = new HashSet<Timer>();

        public Handler(Looper looper)
        {
            Looper = looper;
        }

        public Looper Looper { get; }

        public bool PostDelayed(Action action, long delayMillis)
        {
            if (action == null)
            {
                throw new ArgumentNullException(nameof(action));
            }
            Timer timer = null;
            timer = new Timer(state =>
            {
                lock (pending)
                {
                    pending.Remove(timer);
                }
                timer.Dispose();
                Xamarin.Forms.Device.BeginInvokeOnMainThread(action);
            });
            lock (pending)
            {
                pending.Add(timer);
            }
            timer.Change(Math.Max(0, delayMillis), Timeout.Infinite);
            return true;
        }
    }
}
