// Stand-in for CommunityToolkit.Maui: validates that an element's text is an email address.
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;

namespace CommunityToolkit.Maui.Behaviors
{
    /// <summary>
    /// A <see cref="ValidationBehavior"/> whose text is valid when it matches
    /// <see cref="DefaultRegexPattern"/> with <see cref="DefaultRegexOptions"/>; subclasses give their own.
    /// </summary>
    public class EmailValidationBehavior : ValidationBehavior
    {
        /// <summary>Something, an @, something, a dot, something; no white space.</summary>
        protected virtual string DefaultRegexPattern => @"^[^@\s]+@[^@\s]+\.[^@\s]+$";

        protected virtual RegexOptions DefaultRegexOptions => RegexOptions.CultureInvariant;

        protected override ValueTask<bool> ValidateAsync(object value, CancellationToken token)
        {
            if (value is not string text)
            {
                return new ValueTask<bool>(false);
            }

            // Regex.IsMatch keeps the regexes it builds, so the pattern is not parsed on each call.
            return new ValueTask<bool>(Regex.IsMatch(text, DefaultRegexPattern, DefaultRegexOptions));
        }
    }
}
