/*
 * Holds text ids as const string literals equal to their member names. Const values are copied
 * into each assembly that uses them at build time, and because they are literals rather than
 * nameof, renaming a member leaves its id unchanged.
 */
namespace Pelvitix.PellaRel.Features.Application.Core.Resources
{
    /// <summary>
    /// Text ids of the sign-in popups; each value is the member's name.
    /// </summary>
    public static class TextIDConstants
    {
        public const string ErrorCodes_On_Open_Popup = "ErrorCodes_On_Open_Popup";

        public const string Lockout_Temporarily_PopUp_PhoneAndTablet_Text = "Lockout_Temporarily_PopUp_PhoneAndTablet_Text";

        public const string Lockout_Temporarily_PopUp_Title = "Lockout_Temporarily_PopUp_Title";

        public const string NetworkConnectivity_Description = "NetworkConnectivity_Description";

        public const string NetworkConnectivity_SubFooter = "NetworkConnectivity_SubFooter";

        public const string NetworkConnectivity_Title = "NetworkConnectivity_Title";

        public const string NetworkConnectivity_Title_Android = "NetworkConnectivity_Title_Android";

        public const string Okay = "Okay";

        public const string Retry = "Retry";

        public const string Signin_Failure_Popup_Text = "Signin_Failure_Popup_Text";
    }
}
