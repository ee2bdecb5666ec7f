/*
 * Identifies each pop-up the app can show. Values are explicit and run without gaps from 0 to 64,
 * with None at -1. Because every member has a fixed number, existing numbers should stay unchanged
 * wherever the values are stored or compared as integers, and new entries should take 65 onward.
 */
namespace Pelvitix.PellaRel.Application.Core.Services.PopUpService;

public enum PopUpNames
{
    /// <summary>
    /// None sits outside the 0-based range, so default(PopUpNames), which is 0, is
    /// SelectSymptomDeleteWarning rather than None; a field meaning no pop-up must be set to None
    /// explicitly.
    /// </summary>
    None = -1,
    SelectSymptomDeleteWarning = 0,
    NavigateToSelectSymptomPopUp = 1,
    SymptomSummaryDeletePopup = 2,
    SymptomSavedConfirmation = 3,
    DeviceInfoPopUp = 4,
    MaxEntryReachedPopUp = 5,
    StayClosetoTransmissionScreenPopUp = 6,
    TransmissionNotSentPopUp = 7,
    TransmissionMissedPopUp = 8,
    MessagePreferencesEmailSentConfirmationPopUp = 9,
    MessagePreferencesTextSentConfirmationPopUp = 10,
    WeightRangeLbsPopUp = 11,
    WeightRangeKgsPopUp = 12,
    VitalsSavedConfirmationPopUp = 13,
    VitalSettingsSavedConfirmationPopUp = 14,
    DiastolicAndSystolicRangePopUp = 15,
    InvalidVitalsSettingsKGSPopUp = 16,
    InvalidVitalsSettingsLBSPopUp = 17,
    NetworkConnectivityPopUp = 18,
    DiscontinuedPatientPopUp = 19,
    LockedOutPopUp = 20,
    LockedOutTemporaryPopUp = 21,
    SignInFailedPopUp = 22,
    SignInWaitingPopUp = 23,
    InvalidMonitorTypePopUp = 24,
    ForgotPasswordPopUp = 25,
    BatteryInformationPopUp = 26,
    SignUpDeviceSerialNumberIsInvalidPopUp = 27,
    SignUpAccountNotCreatedPopUp = 28,
    SignUpEmailAlreadyInUsePopUp = 29,
    SignUpInvalidInstrumentTypePopUp = 30,
    SignUpSetupNotCompletedPopUp = 31,
    SignUpResendEmailPopUp = 32,
    CareLinkServerDownPopUp = 33,
    AppUpdateRequiredPopUp = 34,
    OSNotSupportedPopUp = 35,
    PhoneNotCompatiblePopUp = 36,
    MessagePreferencesEnterMobilePhoneNumberPopUp = 37,
    NotificationsRequiredPopup = 38,
    NotificationPermissionOffPopup = 39,
    NotificationPermissionOffSettingPopUp = 40,
    BackgroundAppRefreshPopup = 41,
    BluetoothOffPopUp = 42,
    BluetoothSharingPermissionDeniedPopUp = 43,
    AndroidQAndHigherAppLocationPermissionSettingsPopUp = 44,
    AndroidSAndHigherAppBluetoothPermissionSettingsPopUp = 45,
    AndroidSAndHigherAppBluetoothPermissionInfoPopUp = 46,
    GlobalLocationServicesPopUp = 47,
    IgnoreBatteryOptimizationPopUp = 48,
    LowPowerModePopup = 49,
    LowDataModePopUp = 50,
    EmergencyStatement = 51,
    CancelSymptomRecordingPopUp = 52,
    PrimaryMobileDeviceConfirmation = 53,
    RecordingTimedOut = 54,
    RecordingFailed = 55,
    SymptomMarkingNoConnectivity = 56,
    EducationContentUnavailable =57,
    DiscardConfirmationPopUp = 58,
    TransmissionCannotBeSent = 59,
    ConnectedStatusPopUp = 60,
	UnableToSendYourDataPopUp = 61,
	InProgressElsewhere = 62,
	SystemTemporarilyUnavailablePopUp = 63,
	/// <summary>
	/// OnBoarding, value 64, is currently the highest member; the trailing comma lets a new member
	/// follow without editing this line.
	/// </summary>
	OnBoarding = 64,
}
