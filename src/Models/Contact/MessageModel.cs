/*
 * Plain holder for a contact message's name, email, subject and body text.
 */
namespace DranoLia.Models.Contact
{
    public class MessageModel
    {
        public string Name { get; set; }
        public string Email { get; set; }
        public string Subject { get; set; }
        public string Message { get; set; }
    }
}
