namespace DranoLia.Views.Nearby {
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;
    using Lottie.Forms;
    
    
    [global::Xamarin.Forms.Xaml.XamlFilePathAttribute("D:\\Working\\Projects\\Xamarin\\DranoLia\\DranoLia\\DranoLia\\Views\\Nearby\\" +
        "NearbyPage.xaml")]
    public partial class NearbyPage : global::Xamarin.Forms.ContentPage {
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        global::Xamarin.Forms.ListView stationsListView;
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        global::Xamarin.Forms.Frame pickerFrame;
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private void InitializeComponent() => __InitComponentRuntime();
        
        private void __InitComponentRuntime() {
            global::Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(NearbyPage));
            this.stationsListView = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.ListView>(((global::Xamarin.Forms.Element)(this)), "stationsListView");
            this.pickerFrame = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Frame>(((global::Xamarin.Forms.Element)(this)), "pickerFrame");
        }
    }
}
