/*
 * A ScrollView subclass with no added members; it behaves like ScrollView except where code
 * targets its type.
 */
using Xamarin.Forms;

namespace DranoLia.Controls
{
    public class ScrollerView : ScrollView
    {
    }
}
