/*
 * Pairs a numeric Id with a Title string.
 */
namespace DranoLia.Models
{
    public class HomeMenuItem
    {
        public int Id { get; set; }
        public string Title { get; set; }
    }
}
