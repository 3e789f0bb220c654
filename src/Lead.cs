/*
 * Lead holds one record's Url, Name and Phone as plain strings.
 */
namespace Obsalin.Models
{
    public class Lead
    {
        public string Url { get; set; }
        public string Name { get; set; }
        public string Phone { get; set; }
    }
}
