namespace DranoLia.Views.MemberDashboard.StarCollectedMessage {
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    public partial class StarCollectedMessagePage : global::Xamarin.Forms.ContentPage {
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private void InitializeComponent() => __InitComponentRuntime();
    }
}
