namespace DranoLia.Views.MemberDashboard.QR_or_Voucher {
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;
    
    
    [global::Xamarin.Forms.Xaml.XamlFilePathAttribute("D:\\Working\\Projects\\Xamarin\\DranoLia\\DranoLia\\DranoLia\\Views\\MemberDashboa" +
        "rd\\QR_or_Voucher\\QR_Read_Page.xaml")]
    public partial class QR_Read_Page : global::Xamarin.Forms.ContentPage {
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        global::Xamarin.Forms.StackLayout MainStack;
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private void InitializeComponent() => __InitComponentRuntime();
        
        private void __InitComponentRuntime() {
            global::Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(QR_Read_Page));
            this.MainStack = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.StackLayout>(((global::Xamarin.Forms.Element)(this)), "MainStack");
        }
    }
}
