namespace DranoLia.Views.MemberDashboard.QR_or_Voucher {
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    public partial class QR_Read_Page : global::Xamarin.Forms.ContentPage {
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private void InitializeComponent() => __InitComponentRuntime();
    }
}
