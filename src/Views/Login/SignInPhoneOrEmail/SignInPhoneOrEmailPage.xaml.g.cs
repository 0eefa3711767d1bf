namespace DranoLia.Views.Login.SignInPhoneOrEmail {
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;


    public partial class SignInPhoneOrEmailPage : global::Xamarin.Forms.ContentPage {

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private void InitializeComponent() {
            global::Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(global::DranoLia.Views.Login.SignInPhoneOrEmail.SignInPhoneOrEmailPage));
        }
    }
}
