/*
 * String keys for popup text. The FailAutoSan entries cover one popup's title, description and two
 * buttons. The Popup entries cover error-code, technical-issue and system-unavailability texts.
 * Being const, each value is built into the code of its callers.
 */
namespace Pelvitix.PellaRel.Infrastructure.Repository.FileName
{
    /// <summary>
    /// Popup text keys; each value is the member's name.
    /// </summary>
    public static class FileNames
    {
        public const string FailAutoSanCancel = "FailAutoSanCancel";

        public const string FailAutoSanDescription = "FailAutoSanDescription";

        public const string FailAutoSanOk = "FailAutoSanOk";

        public const string FailAutoSanTitle = "FailAutoSanTitle";

        public const string PopupErrorCode = "PopupErrorCode";

        public const string PopupSystemUnavailabilityButton = "PopupSystemUnavailabilityButton";

        public const string PopupSystemUnavailabilityTitleAccessibility = "PopupSystemUnavailabilityTitleAccessibility";

        public const string PopupTechnicalIssue = "PopupTechnicalIssue";
    }
}
