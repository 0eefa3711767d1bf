// Stand-in for Acr.UserDialogs: UserDialogs.Instance (only HideLoading is called; no loading box is shown).
namespace Acr.UserDialogs
{
    public interface IUserDialogs
    {
        void HideLoading();
    }

    public static class UserDialogs
    {
        public static IUserDialogs Instance { get; set; } = new UserDialogsImpl();
    }

    internal class UserDialogsImpl : IUserDialogs
    {
        /// <summary>
        /// This has an empty body, unlike Acr.UserDialogs, which dismisses an open loading dialog.
        /// </summary>
        public void HideLoading()
        {
        }
    }
}
