/*
 * An Entry subclass with no added members; it behaves like Entry except where code targets its
 * type.
 */
using Xamarin.Forms;

namespace DranoLia.Controls
{
    public class CustomEntry : Entry
    {
    }
}
