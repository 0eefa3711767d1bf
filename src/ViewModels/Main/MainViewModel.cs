/*
 * Placeholder view model with an empty constructor; all behaviour comes from BaseViewModel.
 */
namespace DranoLia.ViewModels.Main
{
    class MainViewModel : BaseViewModel
    {
        public MainViewModel()
        {

        }
    
    }
}
