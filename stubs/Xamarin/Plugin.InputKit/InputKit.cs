// Stand-in for Plugin.InputKit: imported only (CreatePage), so one small type per namespace.
// Its CheckBox/RadioButton are left out: they would clash with Xamarin.Forms' by simple name.
namespace Plugin.InputKit.Shared.Controls
{
    public class AdvancedEntry : Xamarin.Forms.View
    {
    }
}

namespace Plugin.InputKit.Shared.Validations
{
    public interface IValidation
    {
    }
}
