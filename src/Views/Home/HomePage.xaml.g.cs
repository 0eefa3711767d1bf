namespace DranoLia.Views.Home {
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;


    public partial class HomePage : global::Xamarin.Forms.ContentPage {

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private void InitializeComponent() {
            global::Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(global::DranoLia.Views.Home.HomePage));
        }
    }
}
