// Stand-in for Rg.Plugins.Popup: PopupPage (a page shown above the current one; nothing is drawn).
using Xamarin.Forms;

namespace Rg.Plugins.Popup.Pages
{
    /// <summary>
    /// Empty here; the real PopupPage adds animation and close-on-background-tap properties.
    /// </summary>
    public class PopupPage : ContentPage
    {
    }
}
