/*
 * Most popups here have a Button, Image and Label key that share one prefix, so one popup's
 * elements can be found by that prefix. Because the values are const strings, renaming a member
 * does not change the key unless its value changes too.
 */
namespace Pelvitix.PellaRel.Application.Core
{
    /// <summary>
    /// Keys of the confirmation and range popups; each value is the member's name.
    /// </summary>
    public static class AppPopUpAntiTrackingConstants
    {
        /// <summary>
        /// A button key whose name is not tied to any one popup.
        /// </summary>
        public const string CommonPopUpButton = "CommonPopUpButton";

        /// <summary>
        /// Weight-related popups have separate key sets for kilograms (Kgs) and pounds (Lbs), so
        /// each unit's popup is told apart by its own keys.
        /// </summary>
        public const string InvalidVitalsSettingsKgsPopUpButton = "InvalidVitalsSettingsKgsPopUpButton";

        public const string InvalidVitalsSettingsKgsPopUpImage = "InvalidVitalsSettingsKgsPopUpImage";

        public const string InvalidVitalsSettingsKgsPopUpLabel = "InvalidVitalsSettingsKgsPopUpLabel";

        public const string InvalidVitalsSettingsLbsPopUpButton = "InvalidVitalsSettingsLbsPopUpButton";

        public const string InvalidVitalsSettingsLbsPopUpImage = "InvalidVitalsSettingsLbsPopUpImage";

        public const string InvalidVitalsSettingsLbsPopUpLabel = "InvalidVitalsSettingsLbsPopUpLabel";

        /// <summary>
        /// The email and text-message confirmations each have their own key set, next to the prompt
        /// for entering a mobile phone number.
        /// </summary>
        public const string MessagePreferencesEmailSentConfirmationPopUpButton = "MessagePreferencesEmailSentConfirmationPopUpButton";

        public const string MessagePreferencesEmailSentConfirmationPopUpImage = "MessagePreferencesEmailSentConfirmationPopUpImage";

        public const string MessagePreferencesEmailSentConfirmationPopUpLabel = "MessagePreferencesEmailSentConfirmationPopUpLabel";

        public const string MessagePreferencesEnterMobilePhoneNumberPopUpButton = "MessagePreferencesEnterMobilePhoneNumberPopUpButton";

        public const string MessagePreferencesEnterMobilePhoneNumberPopUpImage = "MessagePreferencesEnterMobilePhoneNumberPopUpImage";

        public const string MessagePreferencesEnterMobilePhoneNumberPopUpLabel = "MessagePreferencesEnterMobilePhoneNumberPopUpLabel";

        public const string MessagePreferencesTextSentConfirmationPopUpButton = "MessagePreferencesTextSentConfirmationPopUpButton";

        public const string MessagePreferencesTextSentConfirmationPopUpImage = "MessagePreferencesTextSentConfirmationPopUpImage";

        public const string MessagePreferencesTextSentConfirmationPopUpLabel = "MessagePreferencesTextSentConfirmationPopUpLabel";

        /// <summary>
        /// Keys for the popup about the systolic and diastolic condition.
        /// </summary>
        public const string SystolicAndDiastolicConditionPopUpButton = "SystolicAndDiastolicConditionPopUpButton";

        public const string SystolicAndDiastolicConditionPopUpImage = "SystolicAndDiastolicConditionPopUpImage";

        public const string SystolicAndDiastolicConditionPopUpLabel = "SystolicAndDiastolicConditionPopUpLabel";

        public const string VitalSettingsSavedConfirmationPopUpButton = "VitalSettingsSavedConfirmationPopUpButton";

        /// <summary>
        /// The Setting suffix is part of the value here, though the button key of the same popup
        /// has none.
        /// </summary>
        public const string VitalSettingsSavedConfirmationPopUpImageSetting = "VitalSettingsSavedConfirmationPopUpImageSetting";

        public const string VitalSettingsSavedConfirmationPopUpLabelSetting = "VitalSettingsSavedConfirmationPopUpLabelSetting";

        /// <summary>
        /// In this set the Setting suffix is on all three keys, the button included.
        /// </summary>
        public const string VitalsSavedConfirmationPopUpButtonSetting = "VitalsSavedConfirmationPopUpButtonSetting";

        public const string VitalsSavedConfirmationPopUpImageSetting = "VitalsSavedConfirmationPopUpImageSetting";

        public const string VitalsSavedConfirmationPopUpLabelSetting = "VitalsSavedConfirmationPopUpLabelSetting";

        public const string WeightAllowableRangeKgsPopUpButton = "WeightAllowableRangeKgsPopUpButton";

        public const string WeightAllowableRangeKgsPopUpImage = "WeightAllowableRangeKgsPopUpImage";

        public const string WeightAllowableRangeKgsPopUpLabel = "WeightAllowableRangeKgsPopUpLabel";

        /// <summary>
        /// The pound weight-range popup has an image key and a label key only.
        /// </summary>
        public const string WeightAllowableRangeLbsPopUpImage = "WeightAllowableRangeLbsPopUpImage";

        public const string WeightAllowableRangeLbsPopUpLabel = "WeightAllowableRangeLbsPopUpLabel";
    }
}
