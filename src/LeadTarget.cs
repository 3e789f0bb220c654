/*
 * LeadTarget holds a single Url string and no other data.
 */
namespace Obsalin.Models
{
    public class LeadTarget
    {
        public string Url { get; set; }
    }
}
