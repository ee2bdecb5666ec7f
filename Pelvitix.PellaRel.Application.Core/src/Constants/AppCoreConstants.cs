/*
 * Each const is inlined at its uses, so a key is matched only by its exact string, casing
 * included.
 */
namespace Pelvitix.PellaRel.Application.Core
{
    /// <summary>
    /// Keys of the platform status check popups; each value is the member's name.
    /// </summary>
    public static class AppCoreConstants
    {
        public const string AppLocationPermissionIcon = "AppLocationPermissionIcon";

        public const string Cancel = "Cancel";

        /// <summary>
        /// The platform version condition is part of the key itself, so each supported Android
        /// range needs its own key.
        /// </summary>
        public const string EnableAppLocationPermissionAndroidQAndHigher = "EnableAppLocationPermissionAndroidQAndHigher";

        public const string OpenMySettingsLabel = "OpenMySettingsLabel";

        public const string OpenSettingsLabel = "OpenSettingsLabel";

        public const string PairInfoButtonPopUpTitle = "PairInfoButtonPopUpTitle";

        public const string PairingInfoIcon = "PairingInfoIcon";

        public const string PairingInfoTitle = "PairingInfoTitle";

        /// <summary>
        /// The three description keys differ only in their V10Point suffix, one per system version;
        /// the pairing-instructions and OK-button keys below cover V10Point0 and V10 only.
        /// </summary>
        public const string PlatFormStatusCheckDetailDescriptionOptionsForSystemsV10Point0 = "PlatFormStatusCheckDetailDescriptionOptionsForSystemsV10Point0";

        public const string PlatFormStatusCheckDetailDescriptionOptionsForSystemsV10Point1 = "PlatFormStatusCheckDetailDescriptionOptionsForSystemsV10Point1";

        public const string PlatFormStatusCheckDetailDescriptionOptionsForSystemsV10Point2 = "PlatFormStatusCheckDetailDescriptionOptionsForSystemsV10Point2";

        public const string PlatFormStatusCheckDetailPairingInstructionsForSystemsV10Point0 = "PlatFormStatusCheckDetailPairingInstructionsForSystemsV10Point0";

        /// <summary>
        /// Spelled PlatformStatusCheck, while the keys above use PlatFormStatusCheck; since keys
        /// are matched as strings, each must keep its own casing.
        /// </summary>
        public const string PlatformStatusCheckDetailOkButtonForSystemsV10 = "PlatformStatusCheckDetailOkButtonForSystemsV10";

        public const string RightArrowIcon = "RightArrowIcon";

        public const string ThickRight = "ThickRight";
    }
}
