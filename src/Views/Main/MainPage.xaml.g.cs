namespace DranoLia.Views.Main {
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    public partial class MainPage : global::Xamarin.Forms.Shell {
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private void InitializeComponent() {
            global::Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(MainPage));
        }
    }
}
