// Stand-in for XF.Material: MaterialDialog.Instance.ConfirmAsync, recorded in Xamarin.Forms.Page.Dialogs
// ("<title>: <message>") and answered from Xamarin.Forms.Page.DialogAnswers like Page.DisplayAlert
// (a queued bool; none queued = the dismissive button, false).
using System.Threading.Tasks;
using Xamarin.Forms;
using XF.Material.Forms.UI.Dialogs.Configurations;

namespace XF.Material.Forms.UI.Dialogs
{
    public interface IMaterialDialog
    {
        Task<bool?> ConfirmAsync(string message, string title, string confirmingText, string dismissiveText, MaterialAlertDialogConfiguration configuration = null);
    }

    public class MaterialDialog : IMaterialDialog
    {
        MaterialDialog()
        {
        }

        public static IMaterialDialog Instance { get; } = new MaterialDialog();

        /// <summary>
        /// No dialog is shown and the configuration and both button texts are ignored; a non-bool
        /// answer at the head of the queue stays there and gives false.
        /// </summary>
        public Task<bool?> ConfirmAsync(string message, string title, string confirmingText, string dismissiveText, MaterialAlertDialogConfiguration configuration = null)
        {
            bool? answer = false;
            lock (Page.Dialogs)
            {
                Page.Dialogs.Add(title + ": " + message);
                if (Page.DialogAnswers.Count > 0 && Page.DialogAnswers.Peek() is bool queued)
                {
                    Page.DialogAnswers.Dequeue();
                    answer = queued;
                }
            }
            return Task.FromResult(answer);
        }
    }
}

namespace XF.Material.Forms.UI.Dialogs.Configurations
{
    public class MaterialAlertDialogConfiguration
    {
    }
}
