namespace DranoLia.Views.NewsDetails {
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;
    
    
    [global::Xamarin.Forms.Xaml.XamlFilePathAttribute("D:\\Working\\Projects\\Xamarin\\DranoLia\\DranoLia\\DranoLia\\Views\\NewsDetails" +
        "\\NewsDetailPage.xaml")]
    public partial class NewsDetailPage : global::Xamarin.Forms.ContentPage {
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private void InitializeComponent() => __InitComponentRuntime();
        
        private void __InitComponentRuntime() {
            global::Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(NewsDetailPage));
            this.Carousel = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.CarouselView>(((global::Xamarin.Forms.Element)(this)), "Carousel");
            this.sv = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::DranoLia.Controls.ScrollerView>(((global::Xamarin.Forms.Element)(this)), "sv");
            this.newsTitleLabel = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(((global::Xamarin.Forms.Element)(this)), "newsTitleLabel");
            this.newsDateLabel = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(((global::Xamarin.Forms.Element)(this)), "newsDateLabel");
            this.newsDesLabel = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(((global::Xamarin.Forms.Element)(this)), "newsDesLabel");
            this.FakeNavBar = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.StackLayout>(((global::Xamarin.Forms.Element)(this)), "FakeNavBar");
        }
    }
}
