/*
 * XORs every character of a string with a key; applying the same key again restores the original.
 */
namespace Pelvitix.PellaRel.Infrastructure.Utilities;

internal class XorCipher
{
    public static string XorString(string value, int key)
    {
        char[] chars = value.ToCharArray();
        int index = 0;
        foreach (var c in chars)
        {
            // The char cast keeps only the key's low 16 bits.
            chars[index] = (char)(c ^ key);
            index++;
        }

        return new string(chars);
    }
}
