/*
 * XORs every character of the string with the key, so applying the same key twice returns the
 * input.
 */
namespace Pelvitix.PellaRel.Infrastructure.Utilities.Scheduler
{
	internal static class StringDecoder
	{
		public static string XorDecode(string value, int key)
		{
			char[] chars = value.ToCharArray();
			int index = 0;
			foreach (char ch in chars)
			{
				chars[index] = (char)(ch ^ key);
				index++;
			}
			return new string(chars);
		}

	}
}
