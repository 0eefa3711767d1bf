using Xamarin.Forms;

namespace DranoLia.Models.QRCode
{
    public partial class QRCodeModel
    {
    }
}
