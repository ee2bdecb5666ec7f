namespace Pelvitix.PellaRel.Application.Core
{
    /// <summary>
    /// The app's readable keys (analytics, popup, preference and message keys, resource keys and date formats).
    /// Each value is the member's name unless the name spells the value.
    /// </summary>
    public static class Constants
    {
        public const string PreAuthAccountDeletionKey = "PreAuthAccountDeletionKey";

        public const string AccountDeletionStatusKey = "AccountDeletionStatusKey";

        public const string AccountDeletionRequiredStatus = "AccountDeletionRequiredStatus";

        public const string AccountDeletionCancelStatus = "AccountDeletionCancelStatus";

        public const string AccountDeletionFailureReasonKey = "AccountDeletionFailureReasonKey";

        public const string AccountDeletionResponseStatusKey = "AccountDeletionResponseStatusKey";

        public const string NoNetworkAvailableKey = "NoNetworkAvailableKey";

        /// <summary>Formats country code and phone number, in that order.</summary>
        public const string PhoneNumberFormat = "{0} {1}";

        public const string DDDDMMMMd = "dddd MMMM d";

        /// <summary>"MMMM d" to "d": the TO is written as a dash.</summary>
        public const string MMMMdTO_d = "MMMM d - d";

        /// <summary>"MMMM y" to "y": the TO is written as a dash.</summary>
        public const string MMMM_yTO_y = "MMMM y - y";

        /// <summary>The abbreviated day name, as DateFormatShortMonth is the abbreviated month name.</summary>
        public const string DateFormatShortDay = "ddd";

        public const string DateFormatShortMonth = "MMM";

        public const string AverageBpmTrendUnitResourceKey = "AverageBpmTrendUnitResourceKey";

        /// <summary>Shown instead of an average that has no value.</summary>
        public const string AverageDoubleNullCheckerDashString = "-";

        public const string EMDASH = "—";

        public const string Space = " ";

        public const string DayTabCount = "DayTabCount";

        /// <summary>Looked for in the current culture's name (pt-BR).</summary>
        public const string BrazilianCodeBR = "BR";

        public const string BrazilianMonthInFullName = "BrazilianMonthInFullName";

        /// <summary>A property name (PropertyChanged).</summary>
        public const string Height = "Height";

        public const string OSNotSupportedTopImage = "OSNotSupportedTopImage";

        public const string OSNotSupportedTitle = "OSNotSupportedTitle";

        public const string OSNotSupportedShowMore = "OSNotSupportedShowMore";

        public const string OSNotSupportedHelpText = "OSNotSupportedHelpText";

        public const string PellaRelMaxLineLength = "PellaRelMaxLineLength";

        public const string DropDownImage = "DropDownImage";

        public const string PhoneNotCompatibleTitle = "PhoneNotCompatibleTitle";

        public const string PhoneNotCompatibleText = "PhoneNotCompatibleText";

        public const string PhoneNotCompatibleImeiKey = "PhoneNotCompatibleImeiKey";

        public const string TryAgainButtonTitle = "TryAgainButtonTitle";

        public const string PopUpCommon = "PopUpCommon";

        public const string PopUpHelp = "PopUpHelp";

        public const string AppBluetoothPolicyPopUpFilename = "AppBluetoothPolicyPopUpFilename";

        public const string AppBluetoothPermissionSettingsPopUpHeading = "AppBluetoothPermissionSettingsPopUpHeading";

        public const string AboutAndroidAppBluetoothPopupHelpInfo = "AboutAndroidAppBluetoothPopupHelpInfo";

        public const string OKButtonText = "OKButtonText";

        public const string CancelButtonText = "CancelButtonText";

        public const string AppBluetoothAccessButtonIcon = "AppBluetoothAccessButtonIcon";

        public const string AppBluetoothDoNotAccessButtonIcon = "AppBluetoothDoNotAccessButtonIcon";

        public const string AppBluetoothAndroid1PopupDescription = "AppBluetoothAndroid1PopupDescription";

        public const string AppBluetoothAndroid2PopupDescription = "AppBluetoothAndroid2PopupDescription";

        public const string AppBluetoothAndroid3PopupDescription = "AppBluetoothAndroid3PopupDescription";

        public const string AppBluetoothAndroid4PopupDescription = "AppBluetoothAndroid4PopupDescription";

        public const string BluetoothSupportCheckPopUpHeading = "BluetoothSupportCheckPopUpHeading";

        public const string AboutAppBluetoothPopupHelpInfo = "AboutAppBluetoothPopupHelpInfo";

        public const string BluetoothOffMessage = "BluetoothOffMessage";

        public const string BluetoothOffButtonIcon = "BluetoothOffButtonIcon";

        public const string MyTherapyDemo = "MyTherapyDemo";

        public const string JsonHeader = "JsonHeader";

        public const string JsonHeaderOffline = "JsonHeaderOffline";

        public const string FirstLoadHistoryTime = "FirstLoadHistoryTime";

        public const string DeviceHomePageLoadBatteryStatus = "DeviceHomePageLoadBatteryStatus";

        /// <summary>Read through this class where it hides the user management Constants.</summary>
        public const string IsRemainloggedInUser = Pelvitix.PellaRel.Domain.UserManagement.UserManagementConstants.Constants.IsRemainloggedInUser;

        /// <summary>
        /// Colour resource keys.
        /// </summary>
        public static class Core
        {
            public const string AccentColorKey = "AccentColorKey";

            public const string LabelTextColorKey = "LabelTextColorKey";
        }

        /// <summary>
        /// Localization keys.
        /// </summary>
        public static class Localization
        {
            public const string FontFamilyKey = "FontFamilyKey";
        }

        /// <summary>
        /// User action names for Prisatix.
        /// </summary>
        public static class PrisatixUserActionNames
        {
            public const string LoggingIn = "LoggingIn";

            public const string SigningUp = "SigningUp";
        }

        /// <summary>
        /// Analytics event names and values.
        /// </summary>
        public static class AnalyticsConstants
        {
            public const string ANALYTICS_REFRESH_ACTION_RESULT_EVENT = "ANALYTICS_REFRESH_ACTION_RESULT_EVENT";

            public const string MARKSUCCESSFUL = "MARKSUCCESSFUL";
        }
    }
}
