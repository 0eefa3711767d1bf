// Stand-in for FFImageLoading.Forms: CachedImage (an Image with a download cache) and its renderer's Init.
using Xamarin.Forms;

namespace FFImageLoading.Forms
{
    /// <summary>
    /// Only Source exists here, unlike the library class, which has many more properties.
    /// </summary>
    public class CachedImage : View
    {
        public static readonly BindableProperty SourceProperty = BindableProperty.Create(nameof(Source), typeof(ImageSource), typeof(CachedImage), null);

        public ImageSource Source
        {
            get { return (ImageSource)GetValue(SourceProperty); }
            set { SetValue(SourceProperty, value); }
        }
    }
}

namespace FFImageLoading.Forms.Platform
{
    public class CachedImageRenderer
    {
        // Nothing is rendered; the call only has to succeed.
        public static void Init(bool? enableFastRenderer)
        {
        }
    }
}
