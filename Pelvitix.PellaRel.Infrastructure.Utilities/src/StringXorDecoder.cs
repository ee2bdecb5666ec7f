/*
 * XORs each UTF-16 character of a string with one key; running it again with that key restores the
 * input.
 */
namespace Pelvitix.PellaRel.Infrastructure.Utilities.DependencyService
{
    internal class StringXorDecoder
    {
        public static string Decode(string text, int key)
        {
            char[] chars = text.ToCharArray();
            int index = 0;
            foreach (char character in chars)
            {
                // The cast keeps only the low 16 bits, so key 65601 acts like 65.
                chars[index] = (char)(character ^ key);
                index++;
            }
            return new string(chars);
        }
    }
}
