/*
 * Declares the page's named controls as fields so the code-behind can refer to them. Xamarin.Forms
 * assigns them from the page's XAML layout during InitializeComponent, so they are null before
 * that call.
 */
namespace DranoLia.Views.NewsDetails
{
    public partial class NewsDetailPage : global::Xamarin.Forms.ContentPage
    {
        /// <summary>
        /// Receives the one-image collection in OnAppearing.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        global::Xamarin.Forms.CarouselView Carousel;

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        global::DranoLia.Controls.ScrollerView sv;

        /// <summary>
        /// Title, date and description labels are set in OnAppearing, after InitializeComponent has
        /// assigned these fields.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        global::Xamarin.Forms.Label newsTitleLabel;

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        global::Xamarin.Forms.Label newsDateLabel;

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        global::Xamarin.Forms.Label newsDesLabel;

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        global::Xamarin.Forms.StackLayout FakeNavBar;
    }
}
