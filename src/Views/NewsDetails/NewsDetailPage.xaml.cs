/*
 * Shows one news item passed in by the caller. The controls are filled in OnAppearing rather than
 * the constructor: the carousel gets a single-image collection, followed by the title, the
 * description with HTML tags stripped, and the modified time. The carousel item template binds
 * each image's source to the item itself.
 */
using DranoLia.Models.News;
using System;
using System.Collections.ObjectModel;
using System.Text.RegularExpressions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DranoLia.Views.NewsDetails
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class NewsDetailPage : ContentPage
	{
		Newslist newsItem;
		public NewsDetailPage(Newslist newsItem)
		{
           
			InitializeComponent();
            this.newsItem = newsItem;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // The carousel always holds exactly one entry, the item's Image.
            Carousel.ItemsSource = new ObservableCollection<string> { newsItem.Image};
            newsTitleLabel.Text = newsItem.Mmtitle;
            // The stripped text is written back into the passed-in Newslist, so the caller's
            // object changes too. Stripping again on a later appearance changes nothing, because
            // the tags are already gone.
            newsItem.Mmdescription = StripHTML(newsItem.Mmdescription);
            newsDesLabel.Text = newsItem.Mmdescription;
            // The month name and the AM/PM marker follow the current culture.
            newsDateLabel.Text = newsItem.Modified.ToString("MMMM d yyyy h:mm tt");

        }
        public static string StripHTML(string input)
        {
            // The lazy pattern removes each span from "<" to the next ">"; for example,
            // "<p>Hi</p>" becomes "Hi". Entities such as "&amp;" remain. Because "." does not
            // match a newline, a tag that spans lines stays in the text. A null input makes
            // Regex.Replace throw ArgumentNullException.
            return Regex.Replace(input, "<.*?>", String.Empty);
        }

        private void BackIcon_Tapped(object sender, EventArgs e)
        {
            Navigation.PopAsync();
        }

        static DataTemplate CreateCarouselItemTemplate()
        {
            return new DataTemplate(() =>
            {
                var image = new Image
                {
                    Aspect = Aspect.AspectFill,
                    WidthRequest = 420
                };
                // The "." path binds to the item itself, here the image string from the carousel
                // collection.
                image.SetBinding(Image.SourceProperty, ".");
                return image;
            });
        }
    }
}
