/*
 * Gives view models a typed set of translation keys, each property returning its own name through
 * nameof. Renaming a property therefore changes the key it hands out, so the matching resource
 * entry has to carry the new name too.
 */
namespace Pelvitix.PellaRel.Application.Core.Localization
{
    /// <summary>
    /// The translation keys that the view models name through their v_LocalizationKeys; each value is its key.
    /// </summary>
    public class LocalizationKeys
    {
        /// <summary>
        /// Each getter returns a compile-time constant string; nothing is looked up or translated
        /// here.
        /// </summary>
        public string BluetoothoffpopupHelpPageTitle => nameof(BluetoothoffpopupHelpPageTitle);

        public string BluetoothLocationSharingPopupHelpTitle => nameof(BluetoothLocationSharingPopupHelpTitle);

        public string GlobalLocationServicesPopupHelpPageTitle => nameof(GlobalLocationServicesPopupHelpPageTitle);

        public string GenericBackgroundPopupTitle => nameof(GenericBackgroundPopupTitle);

        public string LowPowerModePopUpHelpPageTitle => nameof(LowPowerModePopUpHelpPageTitle);

        public string AndroidLowPowerModePopUpHelpPageTitle => nameof(AndroidLowPowerModePopUpHelpPageTitle);

        public string LowDataModePopUpHelpPageTitle => nameof(LowDataModePopUpHelpPageTitle);

        /// <summary>
        /// The Android variants are separate keys, so each platform can have its own text for the
        /// same popup.
        /// </summary>
        public string LowPowerModePopUpTitle => nameof(LowPowerModePopUpTitle);

        public string AndroidLowPowerModePopUpTitle => nameof(AndroidLowPowerModePopUpTitle);

        public string LowPowerModePopUpDescription => nameof(LowPowerModePopUpDescription);

        public string AndroidLowPowerModePopUpDescription => nameof(AndroidLowPowerModePopUpDescription);
    }
}
