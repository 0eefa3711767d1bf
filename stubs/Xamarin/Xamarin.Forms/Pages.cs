// Stand-in for Xamarin.Forms (nothing is drawn): pages, their lifecycle and dialogs, NavigationPage, menu items.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Xamarin.Forms
{
    public class Page : VisualElement
    {
        public static readonly BindableProperty TitleProperty = BindableProperty.Create(nameof(Title), typeof(string), typeof(Page), null);
        public static readonly BindableProperty IconImageSourceProperty = BindableProperty.Create(nameof(IconImageSource), typeof(ImageSource), typeof(Page), null);
        public static readonly BindableProperty IsBusyProperty = BindableProperty.Create(nameof(IsBusy), typeof(bool), typeof(Page), false);

        // Every dialog shown ("<title>: <message>" for an alert, "<title>: <button>, <button>..." for an action sheet)
        // and the answers queued for the next ones (bool for an alert with accept/cancel, string for an action sheet).
        public static readonly List<string> Dialogs = new List<string>();
        public static readonly Queue<object> DialogAnswers = new Queue<object>();

        bool hasAppeared;

        public event EventHandler Appearing;
        public event EventHandler Disappearing;

        public string Title { get => (string)GetValue(TitleProperty); set => SetValue(TitleProperty, value); }
        public ImageSource IconImageSource { get => (ImageSource)GetValue(IconImageSourceProperty); set => SetValue(IconImageSourceProperty, value); }
        public bool IsBusy { get => (bool)GetValue(IsBusyProperty); set => SetValue(IsBusyProperty, value); }

        // True between SendAppearing and SendDisappearing: the page is on screen.
        internal bool HasAppeared => hasAppeared;

        // The page shown inside this one (a NavigationPage's current page, a Shell's current page), which appears with it.
        internal virtual Page ShownChild => null;

        /// <summary>
        /// Nothing is shown: the line is only recorded and the task completes at once. In
        /// Xamarin.Forms the task completes when the user dismisses the alert.
        /// </summary>
        public Task DisplayAlert(string title, string message, string cancel)
        {
            Record(title + ": " + message);
            return Task.CompletedTask;
        }

        public Task<bool> DisplayAlert(string title, string message, string accept, string cancel)
        {
            Record(title + ": " + message);
            lock (Dialogs)
            {
                // Instead of waiting for a tap, the stub answers with the next queued bool. It
                // answers false, the cancel button, when the queue is empty or its head is not a
                // bool; that head then stays queued for a later dialog.
                if (DialogAnswers.Count > 0 && DialogAnswers.Peek() is bool answer)
                {
                    DialogAnswers.Dequeue();
                    return Task.FromResult(answer);
                }
            }
            return Task.FromResult(false);
        }

        public Task<string> DisplayActionSheet(string title, string cancel, string destruction, params string[] buttons)
        {
            IEnumerable<string> choices = (buttons ?? new string[0]).Concat(destruction == null ? new string[0] : new[] { destruction });
            Record(title + ": " + string.Join(", ", choices));
            lock (Dialogs)
            {
                // Likewise, the next queued string stands for the button tapped. Otherwise the
                // cancel text comes back, as when the user cancels.
                if (DialogAnswers.Count > 0 && DialogAnswers.Peek() is string answer)
                {
                    DialogAnswers.Dequeue();
                    return Task.FromResult(answer);
                }
            }
            return Task.FromResult(cancel);
        }

        static void Record(string line)
        {
            lock (Dialogs) Dialogs.Add(line);
        }

        public void SendAppearing()
        {
            if (hasAppeared) return;
            hasAppeared = true;
            OnAppearing();
            Appearing?.Invoke(this, EventArgs.Empty);
            if (hasAppeared) ShownChild?.SendAppearing();
        }

        public void SendDisappearing()
        {
            if (!hasAppeared) return;
            hasAppeared = false;
            ShownChild?.SendDisappearing();
            OnDisappearing();
            Disappearing?.Invoke(this, EventArgs.Empty);
        }

        // The hardware back button: true when the page handled it, false when the app would close.
        public bool SendBackButtonPressed() => OnBackButtonPressed();

        protected virtual void OnAppearing()
        {
        }

        protected virtual void OnDisappearing()
        {
        }

        // As in XF: a modal page pops itself; any other page leaves the press to the platform (false).
        protected virtual bool OnBackButtonPressed()
        {
            if (!(Parent is Application) || !PlatformNavigation.Instance.ModalStack.Contains(this)) return false;
            Navigation.PopModalAsync();
            return true;
        }
    }

    public class TemplatedPage : Page
    {
    }

    [ContentProperty(nameof(Content))]
    public class ContentPage : TemplatedPage
    {
        public static readonly BindableProperty ContentProperty = BindableProperty.Create(nameof(Content), typeof(View), typeof(ContentPage), null,
            propertyChanged: (bindable, oldValue, newValue) => ContentView.Reparent((Element)bindable, (Element)oldValue, (Element)newValue));

        public View Content { get => (View)GetValue(ContentProperty); set => SetValue(ContentProperty, value); }
    }

    public class NavigationPage : Page
    {
        public static readonly BindableProperty HasNavigationBarProperty = BindableProperty.CreateAttached("HasNavigationBar", typeof(bool), typeof(NavigationPage), true);

        public NavigationPage()
        {
            StackNavigation = new PageStackNavigation(this, () => HasAppeared);
            StackNavigation.Pushed += (sender, e) => Pushed?.Invoke(this, e);
            StackNavigation.Popped += (sender, e) => Popped?.Invoke(this, e);
        }

        public NavigationPage(Page root) : this()
        {
            if (root == null) throw new ArgumentNullException(nameof(root));
            StackNavigation.SetRoot(root);
        }

        public event EventHandler<NavigationEventArgs> Pushed;
        public event EventHandler<NavigationEventArgs> Popped;

        public Page CurrentPage => StackNavigation.Top;

        internal PageStackNavigation StackNavigation { get; }
        internal override Page ShownChild => CurrentPage;

        public Task PushAsync(Page page) => StackNavigation.PushAsync(page);
        /// <summary>
        /// The animated flag is ignored; nothing is drawn, so no transition is played.
        /// </summary>
        public Task PushAsync(Page page, bool animated) => StackNavigation.PushAsync(page);
        public Task<Page> PopAsync() => StackNavigation.PopAsync();
        public Task<Page> PopAsync(bool animated) => StackNavigation.PopAsync();
        public Task PopToRootAsync() => StackNavigation.PopToRootAsync();
        public Task PopToRootAsync(bool animated) => StackNavigation.PopToRootAsync();

        // As in XF: the current page first; then a stack deeper than its root pops.
        protected override bool OnBackButtonPressed()
        {
            if (CurrentPage != null && CurrentPage.SendBackButtonPressed()) return true;
            if (StackNavigation.Count > 1)
            {
                StackNavigation.PopAsync();
                return true;
            }
            return base.OnBackButtonPressed();
        }
    }

    public abstract class BaseMenuItem : Element
    {
    }

    public class MenuItem : BaseMenuItem
    {
        public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(MenuItem), null);
        public static readonly BindableProperty IconImageSourceProperty = BindableProperty.Create(nameof(IconImageSource), typeof(ImageSource), typeof(MenuItem), null);
        public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(MenuItem), null);
        public static readonly BindableProperty CommandParameterProperty = BindableProperty.Create(nameof(CommandParameter), typeof(object), typeof(MenuItem), null);
        /// <summary>
        /// IsEnabled here is a plain property and does not follow the command's CanExecute as it
        /// does in Xamarin.Forms, so Activate checks CanExecute itself.
        /// </summary>
        public static readonly BindableProperty IsEnabledProperty = BindableProperty.Create(nameof(IsEnabled), typeof(bool), typeof(MenuItem), true);

        public event EventHandler Clicked;

        public string Text { get => (string)GetValue(TextProperty); set => SetValue(TextProperty, value); }
        public ImageSource IconImageSource { get => (ImageSource)GetValue(IconImageSourceProperty); set => SetValue(IconImageSourceProperty, value); }
        public ICommand Command { get => (ICommand)GetValue(CommandProperty); set => SetValue(CommandProperty, value); }
        public object CommandParameter { get => GetValue(CommandParameterProperty); set => SetValue(CommandParameterProperty, value); }
        public bool IsEnabled { get => (bool)GetValue(IsEnabledProperty); set => SetValue(IsEnabledProperty, value); }

        // A touch on the item (in the flyout or the toolbar).
        public void Activate()
        {
            if (!IsEnabled) return;
            ICommand command = Command;
            if (command != null && command.CanExecute(CommandParameter)) command.Execute(CommandParameter);
            Clicked?.Invoke(this, EventArgs.Empty);
        }
    }
}
