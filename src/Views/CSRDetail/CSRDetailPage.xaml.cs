/*
 * Shows one CSR entry passed in from the list: the constructor builds the carousel template and
 * keeps the entry, and each appearance fills the carousel with its one image and the labels with
 * its title, tag-stripped description and modified time.
 */
using System;
using System.Collections.ObjectModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DranoLia.Views.CSRDetail
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CSRDetailPage : ContentPage
    {
        DranoLia.Models.CSR.Csrlist csrItem;
        public CSRDetailPage(DranoLia.Models.CSR.Csrlist csrItem)
        {
            InitializeComponent();
            Carousel.ItemTemplate = new DataTemplate(() =>
            {
                var image = new Image
                {
                    Aspect = Aspect.AspectFill,
                    WidthRequest = 420
                };
                image.SetBinding(Image.SourceProperty, ".");
                return image;
            });
            this.csrItem = csrItem;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            Carousel.ItemsSource = new ObservableCollection<string>
                {
                     csrItem.Image
                };
            this.csrTitleLabel.Text = csrItem.Mmtitle;
            // The stripped text is written back into the entry object itself, so later appearances
            // strip a string that is already plain.
            csrItem.Mmdescription = StripHTML(csrItem.Mmdescription);
            this.csrDesLabel.Text = csrItem.Mmdescription;
            this.csrDateLabel.Text = csrItem.Modified.ToString("MMMM d yyyy h:mm tt");
        }

        public static string StripHTML(string input)
        {
            // The lazy pattern ends each match at the first '>', so "<p>Hi <b>you</b></p>" becomes
            // "Hi you"; a null input makes Regex.Replace throw.
            return System.Text.RegularExpressions.Regex.Replace(input, "<.*?>", String.Empty);
        }

        private void BackIcon_Tapped(object sender, EventArgs e)
        {
            Navigation.PopAsync();
        }
    }
}
