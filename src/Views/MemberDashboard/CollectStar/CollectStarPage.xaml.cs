/*
 * Takes a code typed across four entry boxes, stripping any non-digit characters from each, and
 * passes the joined code to the view model's redeem command. Each box's text-changed handler
 * records that box's current length in two parallel counters. It also moves the cursor of a
 * neighbouring box when the box fills or empties, and turns the button on or off. Text_Filter
 * enables the button and hides the warning once all four boxes hold exactly 4 characters. The
 * click handler re-checks the counters and shows the warning if any box is short; otherwise it
 * joins the four texts and runs RedeemVoucherCommand.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Text.RegularExpressions;
using DranoLia.ViewModels.MemberDashboard.CollectStar;

namespace DranoLia.Views.MemberDashboard.CollectStar
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CollectStarPage : ContentPage
    {
        /// <summary>
        /// Built in the constructor with the page's Navigation and also used as BindingContext; the
        /// click handler writes the joined code into it.
        /// </summary>
        readonly CollectStarViewModel collectStarViewModel;

        /// <summary>
        /// Current length of each box, set by its text-changed handler and read only by
        /// Text_Filter.
        /// </summary>
        public int Box1_Length;
        public int Box2_Length;
        public int Box3_Length;
        public int Box4_Length;

        /// <summary>
        /// Always set to the same value as the matching BoxN_Length; the click handler reads these
        /// to choose between warning and redeem.
        /// </summary>
        public int Valid_Text1;
        public int Valid_Text2;
        public int Valid_Text3;
        public int Valid_Text4;

        /// <summary>
        /// Set when a click starts and cleared at its end, so a click arriving while the flag is
        /// set returns at once.
        /// </summary>
        bool DisableMultiClick;
        public CollectStarPage()
        {
            InitializeComponent();
            BindingContext = collectStarViewModel = new CollectStarViewModel(Navigation);

            // The button starts disabled while all four boxes are empty.
            if (string.IsNullOrEmpty(box1.Text) && string.IsNullOrEmpty(box2.Text) && string.IsNullOrEmpty(box3.Text) && string.IsNullOrEmpty(box4.Text))
            {
                BtnLbl.IsEnabled = false;
            }
            warnLbl.IsVisible = false;
        }
        private void box1_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Non-digit input is stripped, so "12a4" becomes "124"; assigning Text raises this
            // handler again with the digits-only value.
            if (!Regex.IsMatch(e.NewTextValue, @"^[0-9]+$", RegexOptions.IgnoreCase))
            {
                (sender as Controls.CustomEntry).Text = Regex.Replace(e.NewTextValue, @"[^0-9]", string.Empty);
            }


            // A full box moves box2's cursor to position 1 and asks Text_Filter whether all four
            // boxes are now full.
            if (e.NewTextValue.Length == 4)
            {
                box2.CursorPosition = 1;
                Box1_Length = e.NewTextValue.Length;
                Valid_Text1 = e.NewTextValue.Length;
                Text_Filter();
            }
            else if (e.NewTextValue == "")
            {
                // An emptied box zeroes both counters and disables the button.
                Box1_Length = 0;
                Valid_Text1 = 0;
                BtnLbl.IsEnabled = false;
            }
            else if (e.NewTextValue.Length != 4)
            {
                // A partial length such as 2 still enables the button; a click then shows the
                // warning because the counter is not 4.
                Box1_Length = e.NewTextValue.Length;
                Valid_Text1 = e.NewTextValue.Length;
                BtnLbl.IsEnabled = true;
            }
        }

        private void box2_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (!Regex.IsMatch(e.NewTextValue, @"^[0-9]+$", RegexOptions.IgnoreCase))
            {
                (sender as Controls.CustomEntry).Text = Regex.Replace(e.NewTextValue, @"[^0-9]", string.Empty);
            }


            if (e.NewTextValue.Length == 4)
            {
                box3.CursorPosition = 1;
                Box2_Length = e.NewTextValue.Length;
                Valid_Text2 = e.NewTextValue.Length;
                Text_Filter();
            }
            else if (e.NewTextValue == "")
            {
                Box2_Length = 0;
                Valid_Text2 = 0;
                // Emptying box2 moves box1's cursor to position 5 and disables the button.
                box1.CursorPosition = 5;
                BtnLbl.IsEnabled = false;
            }
            else if (e.NewTextValue.Length != 4)
            {
                Box2_Length = e.NewTextValue.Length;
                Valid_Text2 = e.NewTextValue.Length;
                BtnLbl.IsEnabled = true;
            }
        }

        private void box3_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (!Regex.IsMatch(e.NewTextValue, @"^[0-9]+$", RegexOptions.IgnoreCase))
            {
                (sender as Controls.CustomEntry).Text = Regex.Replace(e.NewTextValue, @"[^0-9]", string.Empty);
            }


            if (e.NewTextValue.Length == 4)
            {
                box4.CursorPosition = 1;
                Box3_Length = e.NewTextValue.Length;
                Valid_Text3 = e.NewTextValue.Length;
                Text_Filter();
            }
            else if (e.NewTextValue == "")
            {
                Box3_Length = 0;
                Valid_Text3 = 0;
                box2.CursorPosition = 5;
                BtnLbl.IsEnabled = false;
            }
            else if (e.NewTextValue.Length != 4)
            {
                Box3_Length = e.NewTextValue.Length;
                Valid_Text3 = e.NewTextValue.Length;
                BtnLbl.IsEnabled = true;
            }
        }

        private void box4_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (!Regex.IsMatch(e.NewTextValue, @"^[0-9]+$", RegexOptions.IgnoreCase))
            {
                (sender as Controls.CustomEntry).Text = Regex.Replace(e.NewTextValue, @"[^0-9]", string.Empty);
            }

            if (e.NewTextValue.Length == 4)
            {
                Box4_Length = e.NewTextValue.Length;
                Valid_Text4 = e.NewTextValue.Length;
                Text_Filter();
            }
            else if (e.NewTextValue == "")
            {
                Box4_Length = 0;
                Valid_Text4 = 0;
                box3.CursorPosition = 5;
                BtnLbl.IsEnabled = false;

            }
            else if (e.NewTextValue.Length != 4)
            {
                Box4_Length = e.NewTextValue.Length;
                Valid_Text4 = e.NewTextValue.Length;
                BtnLbl.IsEnabled = true;

            }
        }
        /// <summary>
        /// Only ever enables the button and hides the warning; disabling is done by the empty-box
        /// branches.
        /// </summary>
        public void Text_Filter()

        {
            if (Box1_Length == 4 && Box2_Length == 4 && Box3_Length == 4 && Box4_Length == 4)
            {
                BtnLbl.IsEnabled = true;
                warnLbl.IsVisible = false;
            }
        }


        void Button_Clicked(object sender, EventArgs e)
        {
            try
            {
                if (DisableMultiClick)
                    return;

                DisableMultiClick = true;

                // Lengths 4, 4, 3, 4, for example, show the warning and redeem nothing.
                if (Valid_Text1 != 4 || Valid_Text2 != 4 || Valid_Text3 != 4 || Valid_Text4 != 4)
                {
                    warnLbl.IsVisible = true;
                }

                else
                {

                    // The join and redeem are queued to the main thread, so the flag reset that
                    // follows this block runs right after queueing.
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        try
                        {
                            // Four 4-character boxes such as "1234", "5678", "9012" and "3456"
                            // give the 16-character code "1234567890123456".
                            var val = box1.Text.ToString() + box2.Text.ToString() + box3.Text.ToString() + box4.Text.ToString();

                            collectStarViewModel.code = val.Trim();
                            // Runs with a null parameter; the command gets the code from the view
                            // model's code field set just above.
                            collectStarViewModel.RedeemVoucherCommand.Execute(null);

                            DisableMultiClick = false;
                        }
                        catch (Exception)
                        {
                        }

                    });
                }

                DisableMultiClick = false;

            }
            catch (Exception)
            {

            }
        }

        private void BackIcon_Tapped(object sender, EventArgs e)
        {
            // Returns to the previous page.
            Navigation.PopAsync();
        }
    }
}
