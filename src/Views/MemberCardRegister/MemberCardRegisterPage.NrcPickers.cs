/*
 * Wires the NRC pickers on the member card registration page. Choosing a division index from 0 to
 * 13 loads the matching town list into TownPick, titles it with that list's first NRCName and
 * enables it. Picking a town before any division disables TownPick again and shows a warning
 * popup. LoadPickerSources fills the division and type pickers from local lists, then binds the
 * customer and region pickers to registerViewModel and runs its two load commands.
 */
using DranoLia.Controls;
using DranoLia.Models.Register;
using DranoLia.Views.Main;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DranoLia.Views.MemberCardRegister
{
    public partial class MemberCardRegisterPage : ContentPage
    {
        private void DivisionPick_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Indices map in order, from 0 to TownOne up to 13 to Town14; any other index, such as
            // -1 when the selection is cleared, matches no case, leaving TownPick's source
            // unchanged but still enabled.
            switch (DivisionPick.SelectedIndex)
            {
                case 0:
                    TownPick.ItemsSource = TownOne;
                    // Each list's first entry supplies the picker title, so every town list must
                    // be non-empty or indexing [0] throws.
                    TownPick.Title = TownOne[0].NRCName;
                    break;
                case 1:
                    TownPick.ItemsSource = TownTwo;
                    TownPick.Title = TownTwo[0].NRCName;
                    break;
                case 2:
                    TownPick.ItemsSource = TownThree;
                    TownPick.Title = TownThree[0].NRCName;
                    break;
                case 3:
                    TownPick.ItemsSource = TownFour;
                    TownPick.Title = TownFour[0].NRCName;
                    break;
                case 4:
                    TownPick.ItemsSource = TownFive;
                    TownPick.Title = TownFive[0].NRCName;
                    break;
                case 5:
                    TownPick.ItemsSource = TownSix;
                    TownPick.Title = TownSix[0].NRCName;
                    break;
                case 6:
                    TownPick.ItemsSource = TownSeven;
                    TownPick.Title = TownSeven[0].NRCName;
                    break;
                case 7:
                    TownPick.ItemsSource = TownEight;
                    TownPick.Title = TownEight[0].NRCName;
                    break;
                case 8:
                    TownPick.ItemsSource = TownNine;
                    TownPick.Title = TownNine[0].NRCName;
                    break;
                case 9:
                    TownPick.ItemsSource = TownTen;
                    TownPick.Title = TownTen[0].NRCName;
                    break;
                case 10:
                    TownPick.ItemsSource = TownEleven;
                    TownPick.Title = TownEleven[0].NRCName;
                    break;
                case 11:
                    TownPick.ItemsSource = TownTwelve;
                    TownPick.Title = TownTwelve[0].NRCName;
                    break;
                case 12:
                    TownPick.ItemsSource = Town13;
                    TownPick.Title = Town13[0].NRCName;
                    break;
                case 13:
                    TownPick.ItemsSource = Town14;
                    TownPick.Title = Town14[0].NRCName;
                    break;
            }
            TownPick.IsEnabled = true;
        }
        private void TownPick_SelectedIndexChanged(object sender, EventArgs e)
        {
            TownPick.IsEnabled = true;
            // With no division chosen, the town choice is blocked and the warning popup is pushed
            // on the main thread.
            if (DivisionPick.SelectedItem == null)
            {
                TownPick.IsEnabled = false;
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(new Main.MessagePopup.MessagePopup("Please choose State/Region Code first!", "Warning"));
                });
            }
        }

        private void LoadPickerSources()
        {
            DivisionPick.ItemsSource = Division;
            TypePick.ItemsSource = Type;
            // Each picker is bound to registerViewModel before the matching load command runs, so
            // the pickers read the data those commands load.
            customerPicker.BindingContext = registerViewModel;
            registerViewModel.LoadItemsCommand.Execute(null);
            regionPicker.BindingContext = registerViewModel;
            registerViewModel.LoadAllRegionCommand.Execute(null);
        }
    }
}
