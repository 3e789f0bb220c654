// Stand-in for the program's decoder of its hidden strings, which is not part of this code:
// SERT decodes nothing and gives back its first argument as it is.
namespace Obsalin
{
    public static class Module1
    {
        public static string SERT(string text, int key)
        {
            return text;
        }
    }
}
