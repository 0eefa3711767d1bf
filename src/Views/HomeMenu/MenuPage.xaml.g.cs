namespace DranoLia.Views.HomeMenu {
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    public partial class MenuPage : global::Xamarin.Forms.ContentPage {
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private void InitializeComponent() => __InitComponentRuntime();
    }
}
