/*
 * Runs the app without a device. It registers a console-backed Toast, builds App and fires its
 * start event. It then prints the full type name of the visible page, checking the popup stack
 * before the main page.
 */
using System;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace DranoLia.Example
{
    // What the platform hands in: the toast, shown here on the console.
    class ConsoleToast : Toast
    {
        public void Show(string message)
        {
            Console.WriteLine("Toast: " + message);
        }
    }

    static class Program
    {
        static void Main()
        {
            DependencyService.RegisterSingleton<Toast>(new ConsoleToast());
            var app = new App();
            app.SendStart();
            Console.WriteLine("Shown: " + Shown(app.MainPage).GetType().FullName);
        }

        static Page Shown(Page page)
        {
            // Popups sit above the navigation stack, so any open popup wins; the last entry is the
            // most recently pushed one.
            if (PopupNavigation.Instance.PopupStack.Count > 0)
                return PopupNavigation.Instance.PopupStack[PopupNavigation.Instance.PopupStack.Count - 1];
            if (page is NavigationPage navigationPage)
                return navigationPage.CurrentPage;
            return page;
        }
    }
}
