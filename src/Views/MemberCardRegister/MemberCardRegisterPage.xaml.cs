/*
 * Builds the member card registration page. The constructor first fills fixed in-memory lists of
 * NRCModel entries: a 14-entry Division list, one town list for each division number, and a Type
 * list. It then creates the XAML controls, binds the page to a CardRegisterViewModel and puts the
 * phone number it was given into the Telephone entry. Picker setup is queued onto the main thread.
 * DivisionPick and TypePick get the Division and Type lists, while customerPicker and regionPicker
 * are bound to a separate RegisterViewModel whose LoadItemsCommand and LoadAllRegionCommand are
 * run. OnAppearing repeats that same queued setup, so the pickers are reset and both commands run
 * again each time the page is shown.
 */
using System;
using System.Collections.ObjectModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using DranoLia.Services.Settings;
using DranoLia.ViewModels.Register;
using DranoLia.Models.Register;
using DranoLia.ViewModels.CardRegister;

namespace DranoLia.Views.MemberCardRegister
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MemberCardRegisterPage : ContentPage
    {

        /// <summary>
        /// The phone number is taken as a plain string and written to Telephone.Text unchanged,
        /// with no check on its format or on whether it is empty. The lists are built before
        /// InitializeComponent, but the pickers only read them once the queued block runs.
        /// </summary>
        public MemberCardRegisterPage(string MemberPhoneNo)
        {
            // Division has 14 entries. NRCID runs from 1 to 14 and NRCName is that number followed
            // by a slash; for example, NRCID 3 has NRCName "3/". Each town list below gives every
            // one of its entries the number of the division it follows as its NRCID. So the NRCID
            // of a Division entry equals the NRCID of every entry in the town list with that
            // number.
            Division = new ObservableCollection<NRCModel>
            {
                new NRCModel { NRCID=  1, NRCName = "1/"},
                new NRCModel { NRCID = 2 ,NRCName = "2/"},
                new NRCModel { NRCID = 3, NRCName = "3/" },
                new NRCModel { NRCID = 4, NRCName = "4/" },
                new NRCModel { NRCID = 5, NRCName = "5/" },
                new NRCModel { NRCID = 6, NRCName = "6/" },
                new NRCModel { NRCID = 7, NRCName = "7/" },
                new NRCModel { NRCID = 8, NRCName = "8/" },
                new NRCModel { NRCID = 9,  NRCName = "9/" },
                new NRCModel { NRCID = 10, NRCName = "10/" },
                new NRCModel { NRCID = 11, NRCName = "11/" },
                new NRCModel { NRCID = 12, NRCName = "12/" },
                new NRCModel { NRCID = 13, NRCName = "13/" },
                new NRCModel { NRCID = 14, NRCName = "14/" },
            };

            // TownOne has 29 entries, and every one carries NRCID 1, the same as the "1/" Division
            // entry. Inside a list the entries differ only by NRCName, so any code that has to
            // tell two of them apart must compare names, not NRCID.
            TownOne = new ObservableCollection<NRCModel>
            {
                new NRCModel { NRCID = 1, NRCName = "AhGaYa" },
                new NRCModel { NRCID = 1, NRCName = "BaMaNa" },
                new NRCModel { NRCID = 1, NRCName = "DaPhaYa" },
                new NRCModel { NRCID = 1, NRCName = "HaPaNa" },
                new NRCModel { NRCID = 1, NRCName = "KaMaNa" },
                new NRCModel { NRCID = 1, NRCName = "KaMaTa" },
                new NRCModel { NRCID = 1, NRCName = "KaPaTa" },
                new NRCModel { NRCID = 1, NRCName = "KhaBaDa" },
                new NRCModel { NRCID = 1, NRCName = "KhaPhaNa" },
                new NRCModel { NRCID = 1, NRCName = "LaGaNa" },
                new NRCModel { NRCID = 1, NRCName = "MaKaNa" },
                new NRCModel { NRCID = 1, NRCName = "MaKaTa" },
                new NRCModel { NRCID = 1, NRCName = "MaKhaBa" },
                new NRCModel { NRCID = 1, NRCName = "MaLaNa" },
                new NRCModel { NRCID = 1, NRCName = "MaMaNa" },
                new NRCModel { NRCID = 1, NRCName = "MaNyaNa" },
                new NRCModel { NRCID = 1, NRCName = "MaSaNa" },
                new NRCModel { NRCID = 1, NRCName = "NaMaNa" },
                new NRCModel { NRCID = 1, NRCName = "PaNaDa" },
                new NRCModel { NRCID = 1, NRCName = "PaTaAh" },
                new NRCModel { NRCID = 1, NRCName = "PaWaNa" },
                new NRCModel { NRCID = 1, NRCName = "SaBaTa" },
                new NRCModel { NRCID = 1, NRCName = "SaDaNa" },
                new NRCModel { NRCID = 1, NRCName = "SaLaNa" },
                new NRCModel { NRCID = 1, NRCName = "SaPaBa" },
                new NRCModel { NRCID = 1, NRCName = "TaNaNa" },
                new NRCModel { NRCID = 1, NRCName = "WaMaNa" },
                new NRCModel { NRCID = 1, NRCName = "YaBaYa" },
                new NRCModel { NRCID = 1, NRCName = "YaKaNa" },
            };
            // TownTwo has 8 entries, all with NRCID 2. A name can occur in more than one list;
            // "MaSaNa" is both here and in TownOne. A name alone therefore does not show which
            // list an entry came from, but the NRCID does.
            TownTwo = new ObservableCollection<NRCModel>
            {
                new NRCModel { NRCID = 2, NRCName = "BaLaKha" },
                new NRCModel { NRCID = 2, NRCName = "DaMaSa" },
                new NRCModel { NRCID = 2, NRCName = "LaKaNa" },
                new NRCModel { NRCID = 2, NRCName = "MaSaNa" },
                new NRCModel { NRCID = 2, NRCName = "PhaSaNa" },
                new NRCModel { NRCID = 2, NRCName = "PhaYaSa" },
                new NRCModel { NRCID = 2, NRCName = "YaTaNa" },
                new NRCModel { NRCID = 2, NRCName = "YaThaNa" },
            };
            // TownThree has 16 entries, each with NRCID 3, matching the "3/" Division entry.
            TownThree = new ObservableCollection<NRCModel>
            {
                new NRCModel { NRCID = 3, NRCName = "BaAhNa" },
                new NRCModel { NRCID = 3, NRCName = "BaGaLa" },
                new NRCModel { NRCID = 3, NRCName = "BaThaSa" },
                new NRCModel { NRCID = 3, NRCName = "KaDaNa" },
                new NRCModel { NRCID = 3, NRCName = "KaKaYa" },
                new NRCModel { NRCID = 3, NRCName = "KaMaMa" },
                new NRCModel { NRCID = 3, NRCName = "KaSaKa" },
                new NRCModel { NRCID = 3, NRCName = "LaBaNa" },
                new NRCModel { NRCID = 3, NRCName = "LaThaNa" },
                new NRCModel { NRCID = 3, NRCName = "MaWaTa" },
                new NRCModel { NRCID = 3, NRCName = "PaKaNa" },
                new NRCModel { NRCID = 3, NRCName = "PhaPaNa" },
                new NRCModel { NRCID = 3, NRCName = "SaKaLa" },
                new NRCModel { NRCID = 3, NRCName = "ThaTaKa" },
                new NRCModel { NRCID = 3, NRCName = "WaLaMa" },
                new NRCModel { NRCID = 3, NRCName = "YaYaTha" },

            };

            // TownFour has 13 entries, each with NRCID 4, matching the "4/" Division entry.
            TownFour = new ObservableCollection<NRCModel>
            {
                new NRCModel { NRCID = 4, NRCName = "HaKhaNa" },
                new NRCModel { NRCID = 4, NRCName = "HtaTaLa" },
                new NRCModel { NRCID = 4, NRCName = "KaKhaNa" },
                new NRCModel { NRCID = 4, NRCName = "KaPaLa" },
                new NRCModel { NRCID = 4, NRCName = "MaTaNa" },
                new NRCModel { NRCID = 4, NRCName = "MaTaPa" },
                new NRCModel { NRCID = 4, NRCName = "PaLaWa" },
                new NRCModel { NRCID = 4, NRCName = "PhaLaNa" },
                new NRCModel { NRCID = 4, NRCName = "SaMaNa" },
                new NRCModel { NRCID = 4, NRCName = "TaTaNa" },
                new NRCModel { NRCID = 4, NRCName = "TaZaNa" },
                new NRCModel { NRCID = 4, NRCName = "YaKhaDa" },
                new NRCModel { NRCID = 4, NRCName = "YaZaNa" },
};

            // TownFive has 45 entries, each with NRCID 5. "BaMaNa" and "KaMaNa" also appear in
            // TownOne, with NRCID 1 there, so only the NRCID separates the two copies.
            TownFive = new ObservableCollection<NRCModel>
            {
                new NRCModel { NRCID = 5, NRCName = "AhTaNa" },
                new NRCModel { NRCID = 5, NRCName = "AhYaTa" },
                new NRCModel { NRCID = 5, NRCName = "BaMaNa" },
                new NRCModel { NRCID = 5, NRCName = "BaTaLa" },
                new NRCModel { NRCID = 5, NRCName = "DaHaNa" },
                new NRCModel { NRCID = 5, NRCName = "DaPaYa" },
                new NRCModel { NRCID = 5, NRCName = "HaMaLa" },
                new NRCModel { NRCID = 5, NRCName = "HtaKhaNa" },
                new NRCModel { NRCID = 5, NRCName = "HtaPaKha" },
                new NRCModel { NRCID = 5, NRCName = "KaBaLa" },
                new NRCModel { NRCID = 5, NRCName = "KaLaHta" },
                new NRCModel { NRCID = 5, NRCName = "KaLaNa" },
                new NRCModel { NRCID = 5, NRCName = "KaLaTa" },
                new NRCModel { NRCID = 5, NRCName = "KaLaWa" },
                new NRCModel { NRCID = 5, NRCName = "KaMaNa" },
                new NRCModel { NRCID = 5, NRCName = "KaNaNa" },
                new NRCModel { NRCID = 5, NRCName = "KaThaNa" },
                new NRCModel { NRCID = 5, NRCName = "KhaOuNa" },
                new NRCModel { NRCID = 5, NRCName = "KhaOuTa" },
                new NRCModel { NRCID = 5, NRCName = "KhaPaNa" },
                new NRCModel { NRCID = 5, NRCName = "KhaTaNa" },
                new NRCModel { NRCID = 5, NRCName = "LaHaNa" },
                new NRCModel { NRCID = 5, NRCName = "LaYaNa" },
                new NRCModel { NRCID = 5, NRCName = "MaKaNa" },
                new NRCModel { NRCID = 5, NRCName = "MaLaNa" },
                new NRCModel { NRCID = 5, NRCName = "MaMaNa" },
                new NRCModel { NRCID = 5, NRCName = "MaMaTa" },
                new NRCModel { NRCID = 5, NRCName = "MaPaLa" },
                new NRCModel { NRCID = 5, NRCName = "MaThaNa" },
                new NRCModel { NRCID = 5, NRCName = "MaYaNa" },
                new NRCModel { NRCID = 5, NRCName = "NaYaNa" },
                new NRCModel { NRCID = 5, NRCName = "PaLaBa" },
                new NRCModel { NRCID = 5, NRCName = "PaLaNa" },
                new NRCModel { NRCID = 5, NRCName = "PaSaNa" },
                new NRCModel { NRCID = 5, NRCName = "PhaPaNa" },
                new NRCModel { NRCID = 5, NRCName = "SaKaNa" },
                new NRCModel { NRCID = 5, NRCName = "SaLaKa" },
                new NRCModel { NRCID = 5, NRCName = "SaMaYa" },
                new NRCModel { NRCID = 5, NRCName = "TaMaNa" },
                new NRCModel { NRCID = 5, NRCName = "TaSaNa" },
                new NRCModel { NRCID = 5, NRCName = "WaLaNa" },
                new NRCModel { NRCID = 5, NRCName = "WaThaNa" },
                new NRCModel { NRCID = 5, NRCName = "YaBaNa" },
                new NRCModel { NRCID = 5, NRCName = "YaMaPa" },
                new NRCModel { NRCID = 5, NRCName = "YaOuNa" },
};

            // TownSix has 18 entries, each with NRCID 6, matching the "6/" Division entry.
            TownSix = new ObservableCollection<NRCModel>
            {
                new NRCModel { NRCID = 6, NRCName = "BaPaNa" },
                new NRCModel { NRCID = 6, NRCName = "HtaWaNa" },
                new NRCModel { NRCID = 6, NRCName = "KaLaAh" },
                new NRCModel { NRCID = 6, NRCName = "KaSaNa" },
                new NRCModel { NRCID = 6, NRCName = "KaThaNa" },
                new NRCModel { NRCID = 6, NRCName = "KaYaYa" },
                new NRCModel { NRCID = 6, NRCName = "KhaMaKa" },
                new NRCModel { NRCID = 6, NRCName = "LaLaNa" },
                new NRCModel { NRCID = 6, NRCName = "MaAhNa" },
                new NRCModel { NRCID = 6, NRCName = "MaAhYa" },
                new NRCModel { NRCID = 6, NRCName = "MaMaNa" },
                new NRCModel { NRCID = 6, NRCName = "MaTaNa" },
                new NRCModel { NRCID = 6, NRCName = "PaKaMa" },
                new NRCModel { NRCID = 6, NRCName = "PaLaNa" },
                new NRCModel { NRCID = 6, NRCName = "PaLaTa" },
                new NRCModel { NRCID = 6, NRCName = "TaThaYa" },
                new NRCModel { NRCID = 6, NRCName = "ThaYaKha" },
                new NRCModel { NRCID = 6, NRCName = "YaPhaNa" },
            };

            // TownSeven has 28 entries, each with NRCID 7, matching the "7/" Division entry.
            TownSeven = new ObservableCollection<NRCModel>
            {
                new NRCModel { NRCID = 7, NRCName = "AhPhaNa" },
                new NRCModel { NRCID = 7, NRCName = "AhTaNa" },
                new NRCModel { NRCID = 7, NRCName = "DaOuNa" },
                new NRCModel { NRCID = 7, NRCName = "HtaTaPa" },
                new NRCModel { NRCID = 7, NRCName = "KaKaNa" },
                new NRCModel { NRCID = 7, NRCName = "KaPaKa" },
                new NRCModel { NRCID = 7, NRCName = "KaTaKha" },
                new NRCModel { NRCID = 7, NRCName = "KaWaNa" },
                new NRCModel { NRCID = 7, NRCName = "LaPaTa" },
                new NRCModel { NRCID = 7, NRCName = "MaLaNa" },
                new NRCModel { NRCID = 7, NRCName = "MaNyaNa" },
                new NRCModel { NRCID = 7, NRCName = "NaTaLa" },
                new NRCModel { NRCID = 7, NRCName = "NyaLaPa" },
                new NRCModel { NRCID = 7, NRCName = "PaKhaNa" },
                new NRCModel { NRCID = 7, NRCName = "PaKhaTa" },
                new NRCModel { NRCID = 7, NRCName = "PaMaNa" },
                new NRCModel { NRCID = 7, NRCName = "PaTaNa" },
                new NRCModel { NRCID = 7, NRCName = "PaTaTa" },
                new NRCModel { NRCID = 7, NRCName = "PhaMaNa" },
                new NRCModel { NRCID = 7, NRCName = "TaNgaNa" },
                new NRCModel { NRCID = 7, NRCName = "ThaKaNa" },
                new NRCModel { NRCID = 7, NRCName = "ThaNaPa" },
                new NRCModel { NRCID = 7, NRCName = "ThaWaTa" },
                new NRCModel { NRCID = 7, NRCName = "WaMaNa" },
                new NRCModel { NRCID = 7, NRCName = "YaKaNa" },
                new NRCModel { NRCID = 7, NRCName = "YaTaNa" },
                new NRCModel { NRCID = 7, NRCName = "YaTaYa" },
                new NRCModel { NRCID = 7, NRCName = "ZaKaNa" },
            };

            // TownEight has 27 entries, each with NRCID 8. "AhLaNa" also occurs in TownTwelve with
            // NRCID 12, so again only NRCID tells the two apart.
            TownEight = new ObservableCollection<NRCModel>
            {
                new NRCModel { NRCID = 8, NRCName = "AhLaNa" },
                new NRCModel { NRCID = 8, NRCName = "GaGaNa" },
                new NRCModel { NRCID = 8, NRCName = "HtaLaNa" },
                new NRCModel { NRCID = 8, NRCName = "KaHtaNa" },
                new NRCModel { NRCID = 8, NRCName = "KaMaNa" },
                new NRCModel { NRCID = 8, NRCName = "KhaMaNa" },
                new NRCModel { NRCID = 8, NRCName = "MaBaNa" },
                new NRCModel { NRCID = 8, NRCName = "MaHtaNa" },
                new NRCModel { NRCID = 8, NRCName = "MaKaNa" },
                new NRCModel { NRCID = 8, NRCName = "MaLaNa" },
                new NRCModel { NRCID = 8, NRCName = "MaMaNa" },
                new NRCModel { NRCID = 8, NRCName = "MaTaNa" },
                new NRCModel { NRCID = 8, NRCName = "MaThaNa" },
                new NRCModel { NRCID = 8, NRCName = "NaMaNa" },
                new NRCModel { NRCID = 8, NRCName = "NgaPhaNa" },
                new NRCModel { NRCID = 8, NRCName = "PaKhaKa" },
                new NRCModel { NRCID = 8, NRCName = "PaMaNa" },
                new NRCModel { NRCID = 8, NRCName = "PaPhaNa" },
                new NRCModel { NRCID = 8, NRCName = "SaLaNa" },
                new NRCModel { NRCID = 8, NRCName = "SaMaNa" },
                new NRCModel { NRCID = 8, NRCName = "SaPaWa" },
                new NRCModel { NRCID = 8, NRCName = "SaPhaNa" },
                new NRCModel { NRCID = 8, NRCName = "SaTaYa" },
                new NRCModel { NRCID = 8, NRCName = "TaTaKa" },
                new NRCModel { NRCID = 8, NRCName = "ThaYaNa" },
                new NRCModel { NRCID = 8, NRCName = "YaNaKha" },
                new NRCModel { NRCID = 8, NRCName = "YaSaKa" },
            };

            // TownNine has 43 entries, each with NRCID 9, matching the "9/" Division entry.
            TownNine = new ObservableCollection<NRCModel>
            {
                new NRCModel { NRCID = 9, NRCName = "AhMaYa" },
                new NRCModel { NRCID = 9, NRCName = "AhMaZa" },
                new NRCModel { NRCID = 9, NRCName = "DaKhaTha" },
                new NRCModel { NRCID = 9, NRCName = "KaPaTa" },
                new NRCModel { NRCID = 9, NRCName = "KaSaNa" },
                new NRCModel { NRCID = 9, NRCName = "KhaAhZa" },
                new NRCModel { NRCID = 9, NRCName = "KhaMaSa" },
                new NRCModel { NRCID = 9, NRCName = "LaWaNa" },
                new NRCModel { NRCID = 9, NRCName = "MaHaMa" },
                new NRCModel { NRCID = 9, NRCName = "MaHtaLa" },
                new NRCModel { NRCID = 9, NRCName = "MaKaNa" },
                new NRCModel { NRCID = 9, NRCName = "MaKhaNa" },
                new NRCModel { NRCID = 9, NRCName = "MaLaNa" },
                new NRCModel { NRCID = 9, NRCName = "MaMaNa" },
                new NRCModel { NRCID = 9, NRCName = "MaNaMa" },
                new NRCModel { NRCID = 9, NRCName = "MaNaTa" },
                new NRCModel { NRCID = 9, NRCName = "MaTaYa" },
                new NRCModel { NRCID = 9, NRCName = "MaThaNa" },
                new NRCModel { NRCID = 9, NRCName = "MaYaMa" },
                new NRCModel { NRCID = 9, NRCName = "MaYaTa" },
                new NRCModel { NRCID = 9, NRCName = "NaHtaKa" },
                new NRCModel { NRCID = 9, NRCName = "NgaThaYa" },
                new NRCModel { NRCID = 9, NRCName = "NgaZaNa" },
                new NRCModel { NRCID = 9, NRCName = "NyaOuNa" },
                new NRCModel { NRCID = 9, NRCName = "OuTaTha" },
                new NRCModel { NRCID = 9, NRCName = "PaBaNa" },
                new NRCModel { NRCID = 9, NRCName = "PaBaTha" },
                new NRCModel { NRCID = 9, NRCName = "PaKaKha" },
                new NRCModel { NRCID = 9, NRCName = "PaMaNa" },
                new NRCModel { NRCID = 9, NRCName = "PaOuLa" },
                new NRCModel { NRCID = 9, NRCName = "PaThaKa" },
                new NRCModel { NRCID = 9, NRCName = "SaKaNa" },
                new NRCModel { NRCID = 9, NRCName = "SaKaTa" },
                new NRCModel { NRCID = 9, NRCName = "TaKaNa" },
                new NRCModel { NRCID = 9, NRCName = "TaKaTa" },
                new NRCModel { NRCID = 9, NRCName = "TaTaOu" },
                new NRCModel { NRCID = 9, NRCName = "TaThaNa" },
                new NRCModel { NRCID = 9, NRCName = "ThaPaKa" },
                new NRCModel { NRCID = 9, NRCName = "ThaSaNa" },
                new NRCModel { NRCID = 9, NRCName = "WaTaNa" },
                new NRCModel { NRCID = 9, NRCName = "YaMaTha" },
                new NRCModel { NRCID = 9, NRCName = "ZaBaTha" },
                new NRCModel { NRCID = 9, NRCName = "ZaYaTha" },
            };
            // TownTen has 12 entries, each with NRCID 10, matching the "10/" Division entry.
            TownTen = new ObservableCollection<NRCModel>
            {
                new NRCModel { NRCID = 10, NRCName = "BaLaNa" },
                new NRCModel { NRCID = 10, NRCName = "KaHtaNa" },
                new NRCModel { NRCID = 10, NRCName = "KaMaYa" },
                new NRCModel { NRCID = 10, NRCName = "KhaSaNa" },
                new NRCModel { NRCID = 10, NRCName = "KhaZaNa" },
                new NRCModel { NRCID = 10, NRCName = "LaMaNa" },
                new NRCModel { NRCID = 10, NRCName = "MaDaNa" },
                new NRCModel { NRCID = 10, NRCName = "MaLaMa" },
                new NRCModel { NRCID = 10, NRCName = "PaMaNa" },
                new NRCModel { NRCID = 10, NRCName = "ThaHtaNa" },
                new NRCModel { NRCID = 10, NRCName = "ThaPhaYa" },
                new NRCModel { NRCID = 10, NRCName = "YaMaNa" },
            };

            // TownEleven has 20 entries, each with NRCID 11, matching the "11/" Division entry.
            TownEleven = new ObservableCollection<NRCModel>
            {
                new NRCModel { NRCID = 11, NRCName = "AhMaNa" },
                new NRCModel { NRCID = 11, NRCName = "BaThaTa" },
                new NRCModel { NRCID = 11, NRCName = "GaMaNa" },
                new NRCModel { NRCID = 11, NRCName = "KaPhaNa" },
                new NRCModel { NRCID = 11, NRCName = "KaTaLa" },
                new NRCModel { NRCID = 11, NRCName = "KaTaNa" },
                new NRCModel { NRCID = 11, NRCName = "MaAhNa" },
                new NRCModel { NRCID = 11, NRCName = "MaAhTa" },
                new NRCModel { NRCID = 11, NRCName = "MaOuNa" },
                new NRCModel { NRCID = 11, NRCName = "MaPaNa" },
                new NRCModel { NRCID = 11, NRCName = "MaPaTa" },
                new NRCModel { NRCID = 11, NRCName = "MaTaNa" },
                new NRCModel { NRCID = 11, NRCName = "PaNaKa" },
                new NRCModel { NRCID = 11, NRCName = "PaTaNa" },
                new NRCModel { NRCID = 11, NRCName = "SaTaNa" },
                new NRCModel { NRCID = 11, NRCName = "TaKaNa" },
                new NRCModel { NRCID = 11, NRCName = "TaPaWa" },
                new NRCModel { NRCID = 11, NRCName = "ThaTaNa" },
                new NRCModel { NRCID = 11, NRCName = "YaBaNa" },
                new NRCModel { NRCID = 11, NRCName = "YaThaTa" },
            };

            // TownTwelve has 47 entries, each with NRCID 12, matching the "12/" Division entry.
            TownTwelve = new ObservableCollection<NRCModel>
            {
                new NRCModel { NRCID = 12, NRCName = "AhLaNa" },
                new NRCModel { NRCID = 12, NRCName = "AhSaNa" },
                new NRCModel { NRCID = 12, NRCName = "BaHaNa" },
                new NRCModel { NRCID = 12, NRCName = "BaTaHta" },
                new NRCModel { NRCID = 12, NRCName = "DaGaMa" },
                new NRCModel { NRCID = 12, NRCName = "DaGaNa" },
                new NRCModel { NRCID = 12, NRCName = "DaGaSa" },
                new NRCModel { NRCID = 12, NRCName = "DaGaTa" },
                new NRCModel { NRCID = 12, NRCName = "DaGaYa" },
                new NRCModel { NRCID = 12, NRCName = "DaLaNa" },
                new NRCModel { NRCID = 12, NRCName = "DaPaNa" },
                new NRCModel { NRCID = 12, NRCName = "HtaTaPa" },
                new NRCModel { NRCID = 12, NRCName = "KaKaKa" },
                new NRCModel { NRCID = 12, NRCName = "KaKhaKa" },
                new NRCModel { NRCID = 12, NRCName = "KaMaNa" },
                new NRCModel { NRCID = 12, NRCName = "KaMaTa" },
                new NRCModel { NRCID = 12, NRCName = "KaMaYa" },
                new NRCModel { NRCID = 12, NRCName = "KaTaNa" },
                new NRCModel { NRCID = 12, NRCName = "KaTaTa" },
                new NRCModel { NRCID = 12, NRCName = "KhaYaNa" },
                new NRCModel { NRCID = 12, NRCName = "LaKaNa" },
                new NRCModel { NRCID = 12, NRCName = "LaMaNa" },
                new NRCModel { NRCID = 12, NRCName = "LaMaTa" },
                new NRCModel { NRCID = 12, NRCName = "LaThaNa" },
                new NRCModel { NRCID = 12, NRCName = "LaThaYa" },
                new NRCModel { NRCID = 12, NRCName = "MaBaNa" },
                new NRCModel { NRCID = 12, NRCName = "MaGaDa" },
                new NRCModel { NRCID = 12, NRCName = "MaGaTa" },
                new NRCModel { NRCID = 12, NRCName = "MaYaKa" },
                new NRCModel { NRCID = 12, NRCName = "OuKaMa" },
                new NRCModel { NRCID = 12, NRCName = "OuKaTa" },
                new NRCModel { NRCID = 12, NRCName = "PaBaTa" },
                new NRCModel { NRCID = 12, NRCName = "PaZaTa" },
                new NRCModel { NRCID = 12, NRCName = "SaKaKha" },
                new NRCModel { NRCID = 12, NRCName = "SaKaNa" },
                new NRCModel { NRCID = 12, NRCName = "SaKhaNa" },
                new NRCModel { NRCID = 12, NRCName = "SaMaHa" },
                new NRCModel { NRCID = 12, NRCName = "TaKaNa" },
                new NRCModel { NRCID = 12, NRCName = "TaMaNa" },
                new NRCModel { NRCID = 12, NRCName = "TaTaNa" },
                new NRCModel { NRCID = 12, NRCName = "TaTaTa" },
                new NRCModel { NRCID = 12, NRCName = "ThaGaKa" },
                new NRCModel { NRCID = 12, NRCName = "ThaKaTa" },
                new NRCModel { NRCID = 12, NRCName = "ThaKhaNa" },
                new NRCModel { NRCID = 12, NRCName = "ThaLaNa" },
                new NRCModel { NRCID = 12, NRCName = "YaKaNa" },
                new NRCModel { NRCID = 12, NRCName = "YaPaTha" },
            };

            // Town13 is the largest list, with 78 entries, each carrying NRCID 13 to match the
            // "13/" Division entry.
            Town13 = new ObservableCollection<NRCModel>
            {
                new NRCModel { NRCID = 13, NRCName = "AhTaNa" },
                new NRCModel { NRCID = 13, NRCName = "HaMaNa" },
                new NRCModel { NRCID = 13, NRCName = "HaPaNa" },
                new NRCModel { NRCID = 13, NRCName = "HaPaTa" },
                new NRCModel { NRCID = 13, NRCName = "KaHaNa" },
                new NRCModel { NRCID = 13, NRCName = "KaKaNa" },
                new NRCModel { NRCID = 13, NRCName = "KaKhaNa" },
                new NRCModel { NRCID = 13, NRCName = "KaLaDa" },
                new NRCModel { NRCID = 13, NRCName = "KaLaNa" },
                new NRCModel { NRCID = 13, NRCName = "KaLaTa" },
                new NRCModel { NRCID = 13, NRCName = "KaMaNa" },
                new NRCModel { NRCID = 13, NRCName = "KaTaLa" },
                new NRCModel { NRCID = 13, NRCName = "KaTaNa" },
                new NRCModel { NRCID = 13, NRCName = "KaTaTa" },
                new NRCModel { NRCID = 13, NRCName = "KaThaNa" },
                new NRCModel { NRCID = 13, NRCName = "KhaLaNa" },
                new NRCModel { NRCID = 13, NRCName = "KhaYaHa" },
                new NRCModel { NRCID = 13, NRCName = "LaKaNa" },
                new NRCModel { NRCID = 13, NRCName = "LaKhaNa" },
                new NRCModel { NRCID = 13, NRCName = "LaKhaTa" },
                new NRCModel { NRCID = 13, NRCName = "LaLaNa" },
                new NRCModel { NRCID = 13, NRCName = "LaYaNa" },
                new NRCModel { NRCID = 13, NRCName = "MaBaNa" },
                new NRCModel { NRCID = 13, NRCName = "MaHaYa" },
                new NRCModel { NRCID = 13, NRCName = "MaHtaNa" },
                new NRCModel { NRCID = 13, NRCName = "MaHtaTa" },
                new NRCModel { NRCID = 13, NRCName = "MaKhaTa" },
                new NRCModel { NRCID = 13, NRCName = "MaKaNa" },
                new NRCModel { NRCID = 13, NRCName = "MaKaTa" },
                new NRCModel { NRCID = 13, NRCName = "MaKhaNa" },
                new NRCModel { NRCID = 13, NRCName = "MaKhaTa" },
                new NRCModel { NRCID = 13, NRCName = "MaLaNa" },
                new NRCModel { NRCID = 13, NRCName = "MaLaTa" },
                new NRCModel { NRCID = 13, NRCName = "MaMaHta" },
                new NRCModel { NRCID = 13, NRCName = "MaMaNa" },
                new NRCModel { NRCID = 13, NRCName = "MaMaTa" },
                new NRCModel { NRCID = 13, NRCName = "MaNaNa" },
                new NRCModel { NRCID = 13, NRCName = "MaNaTa" },
                new NRCModel { NRCID = 13, NRCName = "MaNgaNa" },
                new NRCModel { NRCID = 13, NRCName = "MaPaNa" },
                new NRCModel { NRCID = 13, NRCName = "MaPaTa" },
                new NRCModel { NRCID = 13, NRCName = "MaPhaNa" },
                new NRCModel { NRCID = 13, NRCName = "MaPhaTa" },
                new NRCModel { NRCID = 13, NRCName = "MaSaNa" },
                new NRCModel { NRCID = 13, NRCName = "MaSaTa" },
                new NRCModel { NRCID = 13, NRCName = "MaTaNa" },
                new NRCModel { NRCID = 13, NRCName = "MaTaTa" },
                new NRCModel { NRCID = 13, NRCName = "MaYaHta" },
                new NRCModel { NRCID = 13, NRCName = "MaYaNa" },
                new NRCModel { NRCID = 13, NRCName = "MaYaTa" },
                new NRCModel { NRCID = 13, NRCName = "NaKhaNa" },
                new NRCModel { NRCID = 13, NRCName = "NaKhaTa" },
                new NRCModel { NRCID = 13, NRCName = "NaMaTa" },
                new NRCModel { NRCID = 13, NRCName = "NaPhaNa" },
                new NRCModel { NRCID = 13, NRCName = "NaSaNa" },
                new NRCModel { NRCID = 13, NRCName = "NaTaNa" },
                new NRCModel { NRCID = 13, NRCName = "NaTaYa" },
                new NRCModel { NRCID = 13, NRCName = "NyaYaNa" },
                new NRCModel { NRCID = 13, NRCName = "PaLaNa" },
                new NRCModel { NRCID = 13, NRCName = "PaLaTa" },
                new NRCModel { NRCID = 13, NRCName = "PaPaKa" },
                new NRCModel { NRCID = 13, NRCName = "PaSaNa" },
                new NRCModel { NRCID = 13, NRCName = "PaSaTa" },
                new NRCModel { NRCID = 13, NRCName = "PaTaYa" },
                new NRCModel { NRCID = 13, NRCName = "PaWaNa" },
                new NRCModel { NRCID = 13, NRCName = "PaYaNa" },
                new NRCModel { NRCID = 13, NRCName = "PhaKhaNa" },
                new NRCModel { NRCID = 13, NRCName = "SaSaNa" },
                new NRCModel { NRCID = 13, NRCName = "TaKaNa" },
                new NRCModel { NRCID = 13, NRCName = "TaKhaLa" },
                new NRCModel { NRCID = 13, NRCName = "TaLaNa" },
                new NRCModel { NRCID = 13, NRCName = "TaMaNya" },
                new NRCModel { NRCID = 13, NRCName = "TaTaNa" },
                new NRCModel { NRCID = 13, NRCName = "TaYaNa" },
                new NRCModel { NRCID = 13, NRCName = "ThaNaNa" },
                new NRCModel { NRCID = 13, NRCName = "ThaPaNa" },
                new NRCModel { NRCID = 13, NRCName = "YaNgaNa" },
                new NRCModel { NRCID = 13, NRCName = "YaSaNa" },
            };


            // Town14 has 34 entries, each with NRCID 14, matching "14/", the last Division entry.
            Town14 = new ObservableCollection<NRCModel>
            {
                new NRCModel { NRCID = 14, NRCName = "AhGaPa" },
                new NRCModel { NRCID = 14, NRCName = "AhMaNa" },
                new NRCModel { NRCID = 14, NRCName = "AhMaTa" },
                new NRCModel { NRCID = 14, NRCName = "BaKaLa" },
                new NRCModel { NRCID = 14, NRCName = "DaDaYa" },
                new NRCModel { NRCID = 14, NRCName = "DaNaPha" },
                new NRCModel { NRCID = 14, NRCName = "HaKaKa" },
                new NRCModel { NRCID = 14, NRCName = "HaThaTa" },
                new NRCModel { NRCID = 14, NRCName = "KaKaHta" },
                new NRCModel { NRCID = 14, NRCName = "KaKaNa" },
                new NRCModel { NRCID = 14, NRCName = "KaKhaNa" },
                new NRCModel { NRCID = 14, NRCName = "KaLaNa" },
                new NRCModel { NRCID = 14, NRCName = "KaPaNa" },
                new NRCModel { NRCID = 14, NRCName = "LaMaNa" },
                new NRCModel { NRCID = 14, NRCName = "LaPaTa" },
                new NRCModel { NRCID = 14, NRCName = "MaAhNa" },
                new NRCModel { NRCID = 14, NRCName = "MaAhPa" },
                new NRCModel { NRCID = 14, NRCName = "MaMaKa" },
                new NRCModel { NRCID = 14, NRCName = "MaMaNa" },
                new NRCModel { NRCID = 14, NRCName = "NgaPaTa" },
                new NRCModel { NRCID = 14, NRCName = "NgaSaNa" },
                new NRCModel { NRCID = 14, NRCName = "NgaThaKha" },
                new NRCModel { NRCID = 14, NRCName = "NgaYaKa" },
                new NRCModel { NRCID = 14, NRCName = "NyaTaNa" },
                new NRCModel { NRCID = 14, NRCName = "PaSaLa" },
                new NRCModel { NRCID = 14, NRCName = "PaTaNa" },
                new NRCModel { NRCID = 14, NRCName = "PaThaNa" },
                new NRCModel { NRCID = 14, NRCName = "PaThaYa" },
                new NRCModel { NRCID = 14, NRCName = "PhaPaNa" },
                new NRCModel { NRCID = 14, NRCName = "ThaPaNa" },
                new NRCModel { NRCID = 14, NRCName = "WaKhaMa" },
                new NRCModel { NRCID = 14, NRCName = "YaKaNa" },
                new NRCModel { NRCID = 14, NRCName = "YaThaYa" },
                new NRCModel { NRCID = 14, NRCName = "ZaLaNa" },
            };
            // Type has 7 entries, and all of them carry NRCID 1. NRCID cannot tell one Type entry
            // from another, or a Type entry from the "1/" Division entry or from a TownOne entry.
            // Only NRCName separates them. The first five names are single letters in parentheses;
            // the last two are not.
            Type = new ObservableCollection<NRCModel>
            {
                new NRCModel { NRCID = 1, NRCName = "(N)" },
                new NRCModel { NRCID = 1, NRCName = "(E)" },
                new NRCModel { NRCID = 1, NRCName = "(P)" },
                new NRCModel { NRCID = 1, NRCName = "(A)" },
                new NRCModel { NRCID = 1, NRCName = "(F)" },
                new NRCModel { NRCID = 1, NRCName = "TH" },
                new NRCModel { NRCID = 1, NRCName = "G" },
            };

            // InitializeComponent creates the named controls from the XAML. It must run before
            // Telephone, DivisionPick, TypePick, customerPicker or regionPicker is touched, or
            // those references are still null.
            InitializeComponent();
            // The page, and every child without its own context, inherits cardRegisterViewModel as
            // binding context. The same instance is also kept in the field. customerPicker and
            // regionPicker are moved onto registerViewModel later, in the queued block.
            BindingContext = cardRegisterViewModel = new CardRegisterViewModel();
            // registerViewModel is a second view model, separate from the page's binding context,
            // and it backs the customer and region pickers. It is created once here, so
            // OnAppearing rebinds and reloads this same instance instead of a new one.
            registerViewModel = new DranoLia.ViewModels.Register.RegisterViewModel();
            // The setting service is resolved through Xamarin's DependencyService, which returns
            // the implementation registered for ISettingService on the running platform.
            settingService = DependencyService.Get<ISettingService>();
            // This is set straight after InitializeComponent, so the entry shows the phone number
            // before the queued picker setup runs.
            Telephone.Text = MemberPhoneNo;

            // BeginInvokeOnMainThread queues the block rather than running it inline, so it runs
            // after the constructor returns. On the UI thread, by which time every control it
            // touches exists.
            Device.BeginInvokeOnMainThread(() =>
            {
                // DivisionPick is handed the Division list as it is, so its entries show in the
                // order built above, "1/" through "14/".
                DivisionPick.ItemsSource = Division;
                // TypePick is handed the Type list in the order built above, "(N)" first and "G"
                // last.
                TypePick.ItemsSource = Type;

                // Giving customerPicker its own BindingContext overrides the inherited
                // cardRegisterViewModel, so that picker's XAML bindings resolve against
                // registerViewModel instead. The context is set before the command runs.
                customerPicker.BindingContext = registerViewModel;
                // The command runs with a null parameter, so LoadItemsCommand must not depend on
                // receiving one.
                registerViewModel.LoadItemsCommand.Execute(null);

                // regionPicker is moved onto the same registerViewModel instance as
                // customerPicker, so the two pickers share one view model.
                regionPicker.BindingContext = registerViewModel;
                // LoadAllRegionCommand is also run with a null parameter. It runs after
                // LoadItemsCommand within this one queued block.
                registerViewModel.LoadAllRegionCommand.Execute(null);
            });
        }

        /// <summary>
        /// filepath is public and starts as an empty string rather than null, so string calls on it
        /// before it is assigned do not throw a NullReferenceException.
        /// </summary>
        public string filepath = string.Empty;
        /// <summary>
        /// path is public and starts as an empty string, just like filepath.
        /// </summary>
        public string path = string.Empty;
        /// <summary>
        /// registerViewModel is shared by the constructor and OnAppearing. Both bind customerPicker
        /// and regionPicker to this one instance.
        /// </summary>
        DranoLia.ViewModels.Register.RegisterViewModel registerViewModel;
        /// <summary>
        /// The setting service is assigned once in the constructor from DependencyService.
        /// </summary>
        ISettingService settingService;
        /// <summary>
        /// RegionItem starts as a fresh State instead of null, so reading it before a region is
        /// chosen does not fail on null.
        /// </summary>
        State RegionItem = new State();
        /// <summary>
        /// TownshipItem starts as a fresh Township instead of null, for the same reason as
        /// RegionItem.
        /// </summary>
        Township TownshipItem = new Township();
        /// <summary>
        /// customerItem starts as a fresh Datum, so it is never null before a customer is chosen.
        /// </summary>
        Datum customerItem = new Datum();
        /// <summary>
        /// div holds a Division-style selection. Until it is replaced it is a new NRCModel with
        /// whatever defaults that type gives, not null.
        /// </summary>
        NRCModel div = new NRCModel();
        /// <summary>
        /// type starts as a new NRCModel, just like div. Because every Type entry has NRCID 1, only
        /// its NRCName would show which type was picked.
        /// </summary>
        NRCModel type = new NRCModel();
        /// <summary>
        /// town starts as a new NRCModel, just like div and type.
        /// </summary>
        NRCModel town = new NRCModel();
        /// <summary>
        /// cardRegisterViewModel holds the same instance the constructor sets as the page's
        /// BindingContext.
        /// </summary>
        CardRegisterViewModel cardRegisterViewModel;
        /// <summary>
        /// All sixteen lists are assigned once, in the constructor. OnAppearing gives the pickers
        /// the same Division and Type instances again rather than building new lists.
        /// </summary>
        ObservableCollection<NRCModel> Division, TownOne, TownTwo, TownThree, TownFour, TownFive, TownSix, TownSeven, TownEight, TownNine, TownTen, TownEleven, TownTwelve, Town13, Town14, Type;
        /// <summary>
        /// Age starts at 0 until something assigns it.
        /// </summary>
        int Age;
        /// <summary>
        /// file is a Plugin.Media MediaFile reference, and it stays null until something assigns
        /// it.
        /// </summary>
        Plugin.Media.Abstractions.MediaFile file;
        /// <summary>
        /// Both flags start false.
        /// </summary>
        bool DisableMultiClickRegion, DisableMultiClickTownship;
        /// <summary>
        /// Runs each time the page comes into view and repeats the constructor's queued setup, so
        /// the picker sources and both view-model loads are refreshed on every appearance.
        /// </summary>
        protected override void OnAppearing()
        {
            // The base implementation is called first, before this page adds its own setup.
            base.OnAppearing();
            // This block is queued in the same way as the constructor's. When the page is first
            // shown, both queued blocks run, so each load command runs twice on that first showing
            // and once on each later appearance.
            Device.BeginInvokeOnMainThread(() =>
            {
                // Division is assigned again; it is the same instance, so any selection the picker
                // held may be reset.
                DivisionPick.ItemsSource = Division;
                // Type is assigned again in the same way, as the same instance.
                TypePick.ItemsSource = Type;

                // The binding context is set again to registerViewModel, the same instance the
                // constructor used, so this step does not change which view model backs the
                // picker.
                customerPicker.BindingContext = registerViewModel;
                // LoadItemsCommand runs again with a null parameter on every appearance.
                registerViewModel.LoadItemsCommand.Execute(null);

                // regionPicker is rebound to registerViewModel, the same view model as
                // customerPicker.
                regionPicker.BindingContext = registerViewModel;
                // LoadAllRegionCommand runs again with a null parameter, after LoadItemsCommand,
                // just as in the constructor.
                registerViewModel.LoadAllRegionCommand.Execute(null);
            });
        }
    }
}
