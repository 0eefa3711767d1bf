namespace DranoLia.Views.Login.LoginOTP {
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;


    public partial class LoginOTPPage : global::Xamarin.Forms.ContentPage {

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private global::Xamarin.Forms.Label PhNumberLbl;

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private global::Xamarin.Forms.Label OTPTimer;

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private global::Xamarin.Forms.Label lblOTP;

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private global::Xamarin.Forms.Label ResendClickLbl;

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private global::Xamarin.Forms.Button ButtonClick;

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private global::DranoLia.Controls.CustomEntry box1;

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private global::DranoLia.Controls.CustomEntry box2;

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private global::DranoLia.Controls.CustomEntry box3;

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private global::DranoLia.Controls.CustomEntry box4;

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private global::DranoLia.Controls.CustomEntry box5;

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private global::DranoLia.Controls.CustomEntry box6;

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private void InitializeComponent() {
            global::Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(global::DranoLia.Views.Login.LoginOTP.LoginOTPPage));
            PhNumberLbl = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "PhNumberLbl");
            OTPTimer = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "OTPTimer");
            lblOTP = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "lblOTP");
            ResendClickLbl = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "ResendClickLbl");
            ButtonClick = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Button>(this, "ButtonClick");
            box1 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::DranoLia.Controls.CustomEntry>(this, "box1");
            box2 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::DranoLia.Controls.CustomEntry>(this, "box2");
            box3 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::DranoLia.Controls.CustomEntry>(this, "box3");
            box4 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::DranoLia.Controls.CustomEntry>(this, "box4");
            box5 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::DranoLia.Controls.CustomEntry>(this, "box5");
            box6 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::DranoLia.Controls.CustomEntry>(this, "box6");
        }
    }
}
