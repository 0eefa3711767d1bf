/*
 * Wires the registration form's NRC pickers. Choosing a division index fills the town picker with
 * the matching town list and enables it. Picking a town while no division is selected disables the
 * town picker and shows a warning popup. The file also declares two-way bindable flags for the new
 * and confirm password fields, both defaulting to true, and loads the division and type sources
 * along with the view model's item and region data.
 */
using System;
using DranoLia.Controls;
using DranoLia.Models.Register;
using DranoLia.Services;
using DranoLia.Views.Main.MessagePopup;
using DranoLia.Views.Login;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using FFImageLoading.Forms;
using DranoLia.ViewModels.Register;

namespace DranoLia.Views.Register
{
    public partial class RegisterPage : ContentPage
    {
        #region New and Confirm Password Button
        /// <summary>
        /// Defaults to true and binds two-way; every change goes through
        /// IsPasswordPropertyChanged_New.
        /// </summary>
        public static readonly BindableProperty IsPasswordProperty_New = BindableProperty.Create
        (
            propertyName: "IsPassword_New",
            returnType: typeof(bool),
            declaringType: typeof(RegisterPage),
            defaultValue: true,
            defaultBindingMode: BindingMode.TwoWay,
            propertyChanged: IsPasswordPropertyChanged_New
        );
        /// <summary>
        /// Same shape as the new-password flag, for the confirm field, with its own change handler.
        /// </summary>
        public static readonly BindableProperty IsPasswordProperty_Confirm = BindableProperty.Create
        (
            propertyName: "IsPassword_Confirm",
            returnType: typeof(bool),
            declaringType: typeof(RegisterPage),
            defaultValue: true,
            defaultBindingMode: BindingMode.TwoWay,
            propertyChanged: IsPasswordPropertyChanged_Confirm
        );
        #endregion 

        private void DivisionPick_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Maps division indexes 0 to 13 in order onto fourteen town lists; for example, index
            // 12 selects Town13. The title shows the first town's NRCName, so each list needs at
            // least one entry, or the [0] lookup throws.
            switch (DivisionPick.SelectedIndex)
            {
                case 0:
                    {
                        TownPick.ItemsSource = TownOne;
                        TownPick.Title = TownOne[0].NRCName;
                    }
                    break;
                case 1:
                    {
                        TownPick.ItemsSource = TownTwo;
                        TownPick.Title = TownTwo[0].NRCName;
                    }
                    break;
                case 2:
                    {
                        TownPick.ItemsSource = TownThree;
                        TownPick.Title = TownThree[0].NRCName;
                    }
                    break;
                case 3:
                    {
                        TownPick.ItemsSource = TownFour;
                        TownPick.Title = TownFour[0].NRCName;
                    }
                    break;
                case 4:
                    {
                        TownPick.ItemsSource = TownFive;
                        TownPick.Title = TownFive[0].NRCName;
                    }
                    break;
                case 5:
                    {
                        TownPick.ItemsSource = TownSix;
                        TownPick.Title = TownSix[0].NRCName;
                    }
                    break;
                case 6:
                    {
                        TownPick.ItemsSource = TownSeven;
                        TownPick.Title = TownSeven[0].NRCName;
                    }
                    break;
                case 7:
                    {
                        TownPick.ItemsSource = TownEight;
                        TownPick.Title = TownEight[0].NRCName;
                    }
                    break;
                case 8:
                    {
                        TownPick.ItemsSource = TownNine;
                        TownPick.Title = TownNine[0].NRCName;
                    }
                    break;
                case 9:
                    {
                        TownPick.ItemsSource = TownTen;
                        TownPick.Title = TownTen[0].NRCName;
                    }
                    break;
                case 10:
                    {
                        TownPick.ItemsSource = TownEleven;
                        TownPick.Title = TownEleven[0].NRCName;
                    }
                    break;
                case 11:
                    {
                        TownPick.ItemsSource = TownTwelve;
                        TownPick.Title = TownTwelve[0].NRCName;
                    }
                    break;
                case 12:
                    {
                        TownPick.ItemsSource = Town13;
                        TownPick.Title = Town13[0].NRCName;
                    }
                    break;
                case 13:
                    {
                        TownPick.ItemsSource = Town14;
                        TownPick.Title = Town14[0].NRCName;
                    }
                    break;
            }

            // Runs for any index, including one outside 0 to 13, such as -1 when no division is
            // selected; in that case the town source and title stay as they were.
            TownPick.IsEnabled = true;
        }

        private void TownPick_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Enabled first so that the null check below alone decides whether the picker ends
            // disabled.
            TownPick.IsEnabled = true;

            if (DivisionPick.SelectedItem == null)
            {
                TownPick.IsEnabled = false;

                // The warning is pushed on the main thread onto the Rg.Plugins.Popup navigation
                // stack.
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await PopupNavigation.Instance.PushAsync(new MessagePopup("Please choose State/Region Code first!", "Warning"));
                });
            }
        }

        private void LoadPickerSources()
        {
            DivisionPick.ItemsSource = Division;
            TypePick.ItemsSource = Type;

            // Command.Execute returns no task, so these loads are not awaited and may finish after
            // this method returns.
            this.registerViewModel.LoadItemsCommand.Execute(null);
            this.registerViewModel.LoadAllRegionCommand.Execute(null);
        }
    }
}
