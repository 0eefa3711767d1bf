/*
 * Holds a file path, member id and token as strings, the same three values the photo upload
 * methods take.
 */
namespace DranoLia.Models.MemberDashboard
{
    public class UploadItem
    {
        public string filepath { get; set; }
        public string memberID { get; set; }
        public string token { get; set; }
    }
}
