namespace DranoLia.Views.HomeMenu {
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;
    
    
    [global::Xamarin.Forms.Xaml.XamlFilePathAttribute("D:\\Working\\Projects\\Xamarin\\DranoLia\\DranoLia\\DranoLia\\Views\\HomeMenu\\" +
        "MenuPage.xaml")]
    public partial class MenuPage : global::Xamarin.Forms.ContentPage {
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        global::Xamarin.Forms.ListView ListViewMenu;
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private void InitializeComponent() => __InitComponentRuntime();
        
        private void __InitComponentRuntime() {
            global::Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(MenuPage));
            this.ListViewMenu = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.ListView>(((global::Xamarin.Forms.Element)(this)), "ListViewMenu");
        }
    }
}
