/*
 * Reverses a per-character XOR encoding, so applying the same key twice returns the original text.
 */
using System.Security.Cryptography.X509Certificates;
using System.Net.Http;

using System.Security.Cryptography;

using JWT;
using JWT.Serializers;

namespace JWTDecoder
{
	class StringCipher
	{
		public static string Decode(string encoded, int key)
		{
			var chars = encoded.ToCharArray();
			int index = 0;
			foreach (char current in chars)
			{
				// Only the low 16 bits of the XOR result survive the char cast; for example, 'A'
				// (65) XOR 1 gives '@' (64).
				chars[index] = (char)(current ^ key);
				index++;
			}
			return new string(chars);
		}
	}
}
