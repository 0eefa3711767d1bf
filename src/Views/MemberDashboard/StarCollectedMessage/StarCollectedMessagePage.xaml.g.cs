namespace DranoLia.Views.MemberDashboard.StarCollectedMessage {
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;
    
    
    [global::Xamarin.Forms.Xaml.XamlFilePathAttribute("D:\\Working\\Projects\\Xamarin\\DranoLia\\DranoLia\\DranoLia\\Views\\MemberDashboa" +
        "rd\\StarCollectedMessage\\StarCollectedMessagePage.xaml")]
    public partial class StarCollectedMessagePage : global::Xamarin.Forms.ContentPage {
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        global::Xamarin.Forms.StackLayout MessageStack;
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        global::Xamarin.Forms.Label MessageStatus;
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        global::Xamarin.Forms.Image imageCheck;
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        global::Xamarin.Forms.Label lblMessage;
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private void InitializeComponent() => __InitComponentRuntime();
        
        private void __InitComponentRuntime() {
            global::Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(StarCollectedMessagePage));
            this.MessageStack = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.StackLayout>(((global::Xamarin.Forms.Element)(this)), "MessageStack");
            this.MessageStatus = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(((global::Xamarin.Forms.Element)(this)), "MessageStatus");
            this.imageCheck = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Image>(((global::Xamarin.Forms.Element)(this)), "imageCheck");
            this.lblMessage = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(((global::Xamarin.Forms.Element)(this)), "lblMessage");
        }
    }
}
