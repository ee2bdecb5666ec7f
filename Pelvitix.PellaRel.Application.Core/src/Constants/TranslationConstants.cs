/*
 * Translation keys are matched as exact strings, so each value must stay equal to the key used in
 * the translations.
 */
namespace Pelvitix.PellaRel.Application.Core
{
    /// <summary>
    /// Translation keys; each value is the member's name.
    /// </summary>
    public static class TranslationConstants
    {
        public const string AgreeButtonText = "AgreeButtonText";

        /// <summary>
        /// The underscores stay in the value, so a lookup must use the underscored form and not a
        /// dotted or camel-case one.
        /// </summary>
        public const string ContactInformation_Email_Error_Invalid = "ContactInformation_Email_Error_Invalid";

        public const string PrivacyStatementNavBarTitle = "PrivacyStatementNavBarTitle";

        public const string UserPrompt_Error_ValidCountry = "UserPrompt_Error_ValidCountry";

        public const string UserPrompt_Error_ValidEmail = "UserPrompt_Error_ValidEmail";

        public const string UserPrompt_Error_ValidPhoneNumber = "UserPrompt_Error_ValidPhoneNumber";

        public const string UserPrompt_Error_ValidTenDigitNumber = "UserPrompt_Error_ValidTenDigitNumber";
    }
}
