/*
 * Presents a static information page: the constructor fills a label with fixed text once the XAML
 * is loaded, and tapping the back icon pops the page off the navigation stack. Nothing here loads
 * data or keeps state beyond the label.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DranoLia.Views.About
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AboutPage : ContentPage
    {
        public AboutPage()
        {
            // Must run before the label is touched, because the named XAML controls such as the
            // label are only created by this call.
            InitializeComponent();
            // The text is four paragraphs joined by newline characters; each begins with a run of
            // spaces that acts as a first-line indent, since a plain label has no paragraph indent
            // setting.
            this.aboutLabel.Text = "          Harbor Fuels Co., Ltd. was incorporated in 2010 as one of the strategic business units (SBUs) of Harbor Holdings. Harbor Fuels has the ownership of 45 and above Filling Stations through the length and breadth of Myanmar, operating with more than 1000 employees.\n"
            + "          Our Filling Stations are situated at the most favourable locations for the convenience of our customers. Our Filling Station locations cover major Regions of the country including Nay Pyi Taw (Capital City), Yangon (Commercial City), Mandalay, Ayeyarwady, Bago, Sagaing, Mon State and we are expanding more strategic locations across the country.\n"
            + "          The Products available in our Filling Stations are Octane 92 RON, Octane 95 RON, Octane 97 RON, Diesel and Premium Diesel. We ensure that we will consistently provide high quality products in precise quantity to our customers. All our products are directly imported from overseas such as Singapore, Malaysia, Thailand. Moreover, all our Filling Stations operate with advanced technology dispenser machines with state-of-the-art software and thus we can promise our precise quantity to our customers.\n"
            + "          The Services we offer in our Filling Stations include, but is not limited to, 24/7 operations, Convenience Store attached, credit-sales for corporate customers and excellent customer service. We always focus on offering convenience of every customer. Service is our motto and we are committed to the continual improvement in the Quality of our Services.";
        }

        private void BackIcon_Tapped(object sender, EventArgs e)
        {
            Navigation.PopAsync();
        }
    }
}
