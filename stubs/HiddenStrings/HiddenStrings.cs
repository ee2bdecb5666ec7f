// Stand-in for the app's hidden-string helpers. The app hides some of its strings behind calls such
// as rzyoila2.vysdv5xf(text, n); this stand-in decodes nothing: it gives, for each (text, n) pair, a
// stable token that differs between pairs, so that keys built from hidden strings stay distinct.
namespace Microsoft.Maui.Controls
{
    public static class rzyoila2
    {
        public static string vysdv5xf(string text, int key) => Pelvitix.Stubs.HiddenStrings.HiddenString.Token(text, key);
    }
}

namespace Pelvitix.Stubs.HiddenStrings
{
    public static class HiddenString
    {
        /// <summary>
        /// "hidden-{n}-{hash of the text}": the same for the same pair, different for other pairs.
        /// </summary>
        public static string Token(string text, int key)
        {
            var hash = 2166136261u;
            foreach (var c in text ?? string.Empty)
            {
                hash = (hash ^ c) * 16777619u;
            }

            return $"hidden-{key}-{hash:x8}";
        }

        /// <summary>
        /// The helper that some views call by the name DecodeString.
        /// </summary>
        public static string DecodeString(string text, int key) => Token(text, key);
    }

    public static class EncodedStrings
    {
        public static string Decode(string text, int key) => HiddenString.Token(text, key);
    }
}
