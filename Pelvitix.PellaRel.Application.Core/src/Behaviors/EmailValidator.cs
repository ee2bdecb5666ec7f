using CommunityToolkit.Maui.Behaviors;
using System;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;

namespace Pelvitix.PellaRel.Application.Core.Behaviors
{
    /// <summary>
    /// EmailValidator
    /// </summary>
    /// <seealso cref="CommunityToolkit.Maui.Behaviors.EmailValidationBehavior" />
    public class EmailValidator : EmailValidationBehavior
    {
        /// <summary>
        /// Gets the default regex pattern.
        /// </summary>
        protected override string DefaultRegexPattern => @"^(?("")(""" + "[^\"]+?\"(?<!\\\\\")@)|([^<>\\[\\]\\\\.,;:\\s@\"]+(\\.[^<>\\[\\]\\\\.,;:\\s@\"]+)*@))([a-z0-9][\\w-]*[a-z0-9]*\\.)+[a-z0-9][\\w-]*[a-z0-9]*$";

        /// <summary>
        /// Gets the default regex options.
        /// </summary>
        /// <value>The default regex options.</value>
        protected override RegexOptions DefaultRegexOptions => RegexOptions.IgnoreCase;

        /// <summary>
        /// Validates the asynchronous.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="token">The token.</param>
        /// <returns>the bool value</returns>
        protected override ValueTask<bool> ValidateAsync(object value, CancellationToken token)
        {
            var email = value as string;

            if (string.IsNullOrEmpty(email))
            {
                return new ValueTask<bool>(false);
            }

            if (email.Length > 254)
            {
                return new ValueTask<bool>(false);
            }

            var baseResult = base.ValidateAsync(value, token).Result;
            if (!baseResult)
            {
                return new ValueTask<bool>(false);
            }

            var parts = SplitEmail(email);

            if (parts.Length != 2)
            {
                return new ValueTask<bool>(false);
            }

            if (parts[0].Length < 1 || parts[0].Length > 64)
            {
                return new ValueTask<bool>(false);
            }

            if (parts[1].Length < 1)
            {
                return new ValueTask<bool>(false);
            }

            return new ValueTask<bool>(true);
        }

        /// <summary>
        /// Splits the email.
        /// </summary>
        /// <param name="email">The email.</param>
        /// <returns>email validation</returns>
        private static string[] SplitEmail(string email)
            => email.Split('@');
    }
}
