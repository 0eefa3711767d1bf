namespace DranoLia.Views.MemberDashboard.CollectStar {
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    public partial class CollectStarPage : global::Xamarin.Forms.ContentPage {
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private global::DranoLia.Controls.CustomEntry box1;

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private global::DranoLia.Controls.CustomEntry box2;

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private global::DranoLia.Controls.CustomEntry box3;

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private global::DranoLia.Controls.CustomEntry box4;

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private global::Xamarin.Forms.Label warnLbl;

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private global::Xamarin.Forms.Button BtnLbl;

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private void InitializeComponent() {
            global::Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(CollectStarPage));
            box1 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::DranoLia.Controls.CustomEntry>(this, "box1");
            box2 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::DranoLia.Controls.CustomEntry>(this, "box2");
            box3 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::DranoLia.Controls.CustomEntry>(this, "box3");
            box4 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::DranoLia.Controls.CustomEntry>(this, "box4");
            warnLbl = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "warnLbl");
            BtnLbl = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Button>(this, "BtnLbl");
        }
    }
}
