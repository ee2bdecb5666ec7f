using Microsoft.Maui.Controls;

namespace Pelvitix.PellaRel.Infrastructure.Utilities.CSharp
{
    /// <summary>
    /// Markers in translated texts, and the bold formatting they ask for.
    /// A translated text marks bold parts as **bold**; the marker is turned into the single
    /// character '*' and the text is split there, every second part being bold.
    /// </summary>
    public static class StringHelper
    {
        /// <summary>
        /// The bold marker as written in translated texts.
        /// </summary>
        public const string BoldStartIndexIdentifierKDI = "**";

        /// <summary>
        /// The character code of the single-character bold marker ('*') that replaces <see cref="BoldStartIndexIdentifierKDI"/>.
        /// </summary>
        public const int BoldStartIndexIdentifierASCI = '*';

        /// <summary>
        /// The single-character bold marker, as a string: <see cref="BoldStartIndexIdentifierASCI"/>.
        /// </summary>
        public const string BoldStartIndexIdentifierHEL = "*";

        /// <summary>
        /// A line break as written in translated texts: backslash and n.
        /// </summary>
        public const string SCHMexpKey = @"\n";

        /// <summary>
        /// The line break that replaces <see cref="SCHMexpKey"/>.
        /// </summary>
        public const string BreakNewKey = "\n";

        /// <summary>
        /// Builds a formatted string from a text with bold markers: the parts between markers are bold.
        /// </summary>
        public static FormattedString DisplayLabelWithFormattedBoldText(this string text)
        {
            var formattedString = new FormattedString();
            if (string.IsNullOrEmpty(text))
            {
                return formattedString;
            }

            string[] parts = text.Replace(BoldStartIndexIdentifierKDI, BoldStartIndexIdentifierHEL)
                                 .Split(BoldStartIndexIdentifierHEL);
            for (int index = 0; index < parts.Length; index++)
            {
                if (parts[index].Length == 0)
                {
                    continue;
                }

                formattedString.Spans.Add(new Span
                {
                    Text = parts[index],
                    FontAttributes = index % 2 == 1 ? FontAttributes.Bold : FontAttributes.None,
                });
            }

            return formattedString;
        }
    }
}
