/*
 * Wraps a single OlxUserData under Data, which stays null until assigned.
 */
namespace Obsalin
{
    public class OlxUser
    {
        public OlxUserData Data { get; set; }
    }
}
