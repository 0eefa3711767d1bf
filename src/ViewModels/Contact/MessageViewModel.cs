/*
 * Sends a contact message and reports the service's reply status and text for the view to show.
 * The name, mail, subject and body come from messageModel and are posted as one JSON object
 * through the shared member service. Status and MSG are reset to 0 and a generic failure text
 * before each send, so they keep those values unless a non-null reply replaces them. IsBusy stops
 * a second send from starting while one is running.
 */
using System;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using Xamarin.Forms;
using DranoLia.Models.Contact;
using DranoLia.Services.MemberDashboard;

namespace DranoLia.ViewModels.Contact
{
    class MessageViewModel : BaseViewModel
    {
        /// <summary>
        /// ExecuteSendMessageItemsCommand reads the sent values from this model. It does not read
        /// the Name, Email, Subject and Message properties declared below.
        /// </summary>
        public MessageModel messageModel { get; set; }
        private IMemberService memberService;
        private string msg = string.Empty;
        private int status;
        private string name = string.Empty;
        private string email = string.Empty;
        private string subject = string.Empty;
        private string message = string.Empty;
        public Command LoadSendMessageItemsCommand { get; set; }
        public MessageViewModel()
        {
            // Resolves the globally shared member service instance registered with
            // DependencyService.
            memberService = DependencyService.Get<IMemberService>(DependencyFetchTarget.GlobalInstance);
            messageModel = new MessageModel();
            LoadSendMessageItemsCommand = new Command(async () => await ExecuteSendMessageItemsCommand());
        }
       public int Status
        {
            get => status;
            set => SetProperty(ref status, value);
        }
        public string MSG
        {
            get => msg;
            set => SetProperty(ref msg, value);
        }
        public string Name
        { 
            get => name;
            set => SetProperty(ref name, value); 
        }

        public string Email
        {
            get => email;
            set => SetProperty(ref email, value);
        }
        public string Subject
        {
            get => subject;
            set => SetProperty(ref subject, value);
        }
        public string Message
        {
            get => message;
            set => SetProperty(ref message, value);
        }
        /// <summary>
        /// Builds the request from messageModel and posts it. The reply's Status and Messages are
        /// copied into Status and MSG.
        /// </summary>
        public async Task ExecuteSendMessageItemsCommand()
        {
            // A send already in progress makes this call a no-op, so repeated taps do not post
            // twice.
            if (IsBusy)
            {
                return;
            }
            IsBusy = true;
            // These defaults remain if the post throws or returns null.
            Status = 0;
            MSG = "Something went wrong!";
            await App.ExecuteIfConnected(async () =>
                {
                    try
                    {
                        var param = new JObject();
                        param.Add("Name", messageModel.Name);
                        // The email value goes out under the key "Mail", not "Email".
                        param.Add("Mail", messageModel.Email);
                        param.Add("Subject", messageModel.Subject);
                        param.Add("Message", messageModel.Message);
                        MessageItem messageItem = await memberService.PostMessage(param);

                        // A null reply leaves the failure defaults set above in place.
                        if (messageItem != null)
                        {
                            Status = messageItem.Status;
                            MSG = messageItem.Messages;
                        }
                    }
                    catch
                    {

                    }
                    finally
                    {
                        IsBusy = false;
                    }
                });
            // Clears the flag again after ExecuteIfConnected returns, so IsBusy ends false even if
            // the lambda and its finally never ran.
            IsBusy = false;
        }
    }
}
