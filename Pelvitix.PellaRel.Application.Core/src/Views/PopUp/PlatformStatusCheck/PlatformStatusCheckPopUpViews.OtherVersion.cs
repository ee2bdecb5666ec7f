// Other versions of the platform-check popup views: a second layout of each, built from popup-label, popup-button and
// text-type members of another version (isMultiline, numberOfLines, closePopup, PopUpTextType, ...); kept out of the build.
using System.Collections.Generic;
using Pelvitix.PellaRel.Application.Core.Views.PopUp.Base;
using Pelvitix.PellaRel.Domain.Configuration.FeatureConfiguration;

namespace Pelvitix.PellaRel.Application.Core.Views.PopUp.PlatformStatusCheck;

public partial class AndroidQAndHigherAppLocationPermissionSettingsPopUpView
{
    /// <summary>
    /// Builds a two-button popup with a main image, a title, a help row made of an icon and a
    /// label, and three stacked description labels.
    /// </summary>
    private static CommonPopUp GetCommonPopup(int i)
    {
        var popUpImage = new PopUpImage(AppCoreConstants.AppLocationPermissionIcon, AppCoreConstants.AppLocationPermissionIcon);
        // The title label takes AppCoreConstants.AppLocationPermissionIcon as its text key and
        // passes null as its fourth argument. numberOfLines runs 2 for the title, 6 for help, then
        // 8, 3 and 4 for the three descriptions.
        var popUpTitleLabel = new PopUpLabel(AppCoreConstants.AppLocationPermissionIcon, false, AppCoreConstants.AppLocationPermissionIcon, null, TextType.H2, isMultiline: true, numberOfLines: 2);
        var helpImage = new PopUpImage(AppCoreConstants.PairingInfoIcon, AppCoreConstants.PairingInfoIcon);
        var helpLabel = new PopUpLabel(AppCoreConstants.PairingInfoTitle, false, AppCoreConstants.PairingInfoTitle, null, TextType.H4, isMultiline: true, numberOfLines: 6);

        var detailedDescriptionLabel1 = new PopUpLabel(AppCoreConstants.PlatFormStatusCheckDetailDescriptionOptionsForSystemsV10Point0, false, AppCoreConstants.PlatFormStatusCheckDetailDescriptionOptionsForSystemsV10Point0, null, TextType.SubText, isMultiline: true, numberOfLines: 8);
        // The second and third descriptions both set AllowMarkdown and IsLinkText and carry a
        // bussinessLinkKey from DomainConstants. They differ only in their text key, their link
        // key and numberOfLines, which is 3 for this one and 4 for the next.
        var detailedDescriptionLabel2 = new PopUpLabel(AppCoreConstants.PlatFormStatusCheckDetailDescriptionOptionsForSystemsV10Point1, AllowMarkdown: true, AppCoreConstants.PlatFormStatusCheckDetailDescriptionOptionsForSystemsV10Point1, null, TextType.SubText, IsLinkText: true, bussinessLinkKey: DomainConstants.ShowHowInAppLocationTextSettingLink, isMultiline: true, numberOfLines: 3);
        var detailedDescriptionLabel3 = new PopUpLabel(AppCoreConstants.PlatFormStatusCheckDetailDescriptionOptionsForSystemsV10Point2, AllowMarkdown: true, AppCoreConstants.PlatFormStatusCheckDetailDescriptionOptionsForSystemsV10Point2, null, TextType.SubText, IsLinkText: true, bussinessLinkKey: DomainConstants.PermissionTextAppSettingsLink, isMultiline: true, numberOfLines: 4);

        // The list order is the order in which the three descriptions are handed to the popup:
        // first, second, third.
        var listOfPopUpLabels = new List<PopUpLabel> { detailedDescriptionLabel1, detailedDescriptionLabel2, detailedDescriptionLabel3 };

        var rudderButton = new PopUpButton(AppCoreConstants.Cancel, AppCoreConstants.Cancel, AppCoreConstants.ThickRight);
        var fireBaseButton = new PopUpButton(AppCoreConstants.OpenMySettingsLabel, AppCoreConstants.OpenMySettingsLabel, AppCoreConstants.OpenSettingsLabel);

        // rudderButton goes in before fireBaseButton, so swapping these two arguments changes
        // which button fills each slot. The Cancel-keyed button currently comes first.
        return CommonPopUp.GetTwoButtonPopupWithMultipleDescriptionAndHelp(popUpImage, popUpTitleLabel, helpImage, helpLabel, listOfPopUpLabels,rudderButton,fireBaseButton);

    }
}

public partial class AndroidSAndHigherAppBluetoothPermissionInfoPopUpView
{
    /// <summary>
    /// Builds a single-button popup with a description. helpImage takes the image slot, helpTitle
    /// the title, and detailedDescriptionLabel the description.
    /// </summary>
    private static CommonPopUp GetCommonPopup(int i)
    {
        var helpImage = new PopUpImage(AppCoreConstants.PairingInfoIcon, AppCoreConstants.PairingInfoIcon);
        var helpTitle = new PopUpLabel(AppCoreConstants.PairInfoButtonPopUpTitle, false, AppCoreConstants.PairInfoButtonPopUpTitle, null, TextType.H2, isMultiline: true, numberOfLines: 3);
        // OkButton is built before the description label but passed after it. The argument order
        // of the call, not the order of construction, decides each part's slot.
        var OkButton = new PopUpButton(AppCoreConstants.PlatformStatusCheckDetailOkButtonForSystemsV10, AppCoreConstants.PlatformStatusCheckDetailOkButtonForSystemsV10, AppCoreConstants.RightArrowIcon);
        var detailedDescriptionLabel = new PopUpLabel(AppCoreConstants.PlatFormStatusCheckDetailPairingInstructionsForSystemsV10Point0, false, AppCoreConstants.PlatFormStatusCheckDetailPairingInstructionsForSystemsV10Point0, null, TextType.Information, isMultiline: true, numberOfLines: 4);
        return CommonPopUp.GetSingleButtonPopupWithDescription(helpImage, helpTitle, detailedDescriptionLabel, OkButton);
    }
}

public partial class BluetoothSharingPermissionDeniedView
{
    /// <summary>
    /// Get Common Popup for Sync Issue remove dialog
    /// </summary>
    private static CommonPopUp GetCommonPopup(int removeDeviceFlowType)
    {
        // The second argument of this PopUpImage is the header string rather than a repeat of the
        // image key.
        PopUpImage popUpImage = new(PopUpConstants.DevicesImage, PellaRelStringsV1.BluetoothSharingTurnedOff_Header);
        // The header passes null as its third argument and PopUpConstants.ContainBluetooth as its
        // fourth. It stops at the text type, so the later optional parameters keep their defaults.
        PopUpLabel popUpHeader = new(PellaRelStringsV1.BluetoothSharingTurnedOff_Header, false, null, PopUpConstants.ContainBluetooth, TextType.Label);
        PopUpImage toggleImage = new(PopUpConstants.BluetoothDisabledImage, PopUpConstants.BluetoothDisabledLabelText);
        // After the text type come the positional values false, true and 3. The content label
        // below uses false, true and 2, while the matching pair in GlobalLocationServicesPopUpView
        // uses true, true and 1.
        PopUpLabel toggleImageLabel =
            new(PellaRelStringsV1.BluetoothSharingTurnedOff_Header, false, PellaRelStringsV1.BluetoothSharingTurnedOff_Header, null, TextType.LabelBold, false, true, 3);
        PopUpLabel popUpContentLabel =
            new(PellaRelStringsV1.ToUseTheApp1, false, PellaRelStringsV1.ToUseTheApp1, null, TextType.SubLabelStandardColor, false, true, 2);

        // Both buttons set closePopup: true, and the right-hand one passes an empty string as its
        // third argument.
        PopUpButton leftPopUpButton = new(PellaRelStringsV1.Generic_Settings_Heading,
            PellaRelStringsV1.Generic_Settings_Heading, PellaRelStringsV1.EnableSettings, closePopup: true);
        PopUpButton rightPopUpButton = new(PopUpConstants.UpdateAllOn, PopUpConstants.UpdateAllOn, "", closePopup: true);
        // The parts go in this order: image, header, toggle image, toggle label, content, left
        // button, right button. The trailing null fills the helper's last parameter.
        return CommonPopUp.GetTwoButtonPopupWithDescriptionAndHelp(popUpImage, popUpHeader, toggleImage, toggleImageLabel,
            popUpContentLabel, leftPopUpButton, rightPopUpButton, null);
    }
}

public partial class GlobalLocationServicesPopUpView
{
    /// <summary>
    /// Method to returns the pop up for settings page
    /// </summary>
    private static CommonPopUp GetCommonPopup(int settingsPopup)
    {
        // The layout is the same as in BluetoothSharingPermissionDeniedView but with location
        // keys. Here the header passes a string key as its fourth argument, sets true for both
        // flags, and uses 0 as its last number.
        PopUpImage popUpImage = new(PopUpConstants.DevicesImage, PellaRelStringsV1.ContainLocation);
        PopUpLabel popUpHeader = new(PellaRelStringsV1.ContainLocation, false, null, PellaRelStringsV1.ForThePellaRelToDetect, TextType.Label, true, true, 0);
        PopUpImage alarmToggleImage = new(PopUpConstants.LocationDisabledImage, PopUpConstants.LocationDisabledLabelText);
        PopUpLabel alarmImageLabel =
            new(PellaRelStringsV1.LocationAlertsTurnedOff, false, PellaRelStringsV1.LocationAlertsTurnedOff, null, TextType.LabelBold, true, true, 1);
        PopUpLabel popUpContentLabel =
            new(PellaRelStringsV1.PleaseTurnOnLocation, false, PellaRelStringsV1.PleaseTurnOnLocation, null, TextType.SubLabelStandardColor, true, true, 1);

        PopUpButton leftPopUpButton = new(PellaRelStringsV1.Generic_Settings_Heading,
            PellaRelStringsV1.Generic_Settings_Heading, PellaRelStringsV1.EnableSettings, closePopup: true);
        PopUpButton rightPopUpButton = new(PopUpConstants.UpdateAllOn, PopUpConstants.UpdateAllOn, "", closePopup: true);
        return CommonPopUp.GetTwoButtonPopupWithDescriptionAndHelp(popUpImage, popUpHeader, alarmToggleImage, alarmImageLabel,
            popUpContentLabel, leftPopUpButton, rightPopUpButton, null);
    }
}

public partial class IgnoreBatteryOptimizationPopUpView
{
    /// <summary>
    /// Three labels with last numbers 4, 3 and -1 feed GetSingleButtonPopupWithDescriptionAndHelp.
    /// The call takes the icon, title, check-mark icon, the two body labels and then the button.
    /// </summary>
    private static CommonPopUp GetCommonPopup(int offset)
    {
        var studyIcon = new PopUpImage(PopUpResources.MedLogoWithSwoosh, PopUpColorCodes.OceanBlue300);
        // studyTitle passes PopUpColorCodes.OceanBlue300 as its first argument, null as its third,
        // and an AppResB1Resources key as its fourth.
        var studyTitle = new PopUpLabel(PopUpColorCodes.OceanBlue300, true, null, AppResB1Resources.healthkit_why_connect_to_health_title,
            PopUpTextType.Headline4, true, true, 4);
        var studyCheckMarkIcon = new PopUpImage(PopUpResources.checkmark, PopUpResources.checkmark);
        var studyDevice = new PopUpLabel(PopUpResources.AuthorizeToInformCompleteGoals, true, PopUpResources.AuthorizeToInformCompleteGoals,
            null, PopUpTextType.Body3, true, true, 3);
        // -1 is the last number here and in the first body label of LowDataModePopUpView. Every
        // other label in these three popups uses a positive value.
        var studyDeviceLocation = new PopUpLabel(PopUpResources.AuthorizeToDisplayInAppGraphs, true, PopUpResources.AuthorizeToDisplayInAppGraphs,
            null, PopUpTextType.SemiBold10, true, true, -1);
        var studyButton = new PopUpButton(OnboardingResources.healthkit_next, OnboardingResources.healthkit_next, PopUpColorCodes.OceanCyan500);
        return CommonPopUp.GetSingleButtonPopupWithDescriptionAndHelp(studyIcon, studyTitle, studyCheckMarkIcon, studyDevice, studyDeviceLocation, studyButton);
    }
}

public partial class LowDataModePopUpView
{
    /// <summary>
    /// The structure matches IgnoreBatteryOptimizationPopUpView but with LowDataMode keys. The
    /// title uses Headline5 with 5, and the body labels use -1 then 4, the reverse of the
    /// positive-first order above.
    /// </summary>
    private static CommonPopUp GetCommonPopup(int offset)
    {
        var studyIcon = new PopUpImage(PopUpResources.MedLogoWithSwoosh, PopUpColorCodes.OceanBlue300);
        var studyTitle = new PopUpLabel(PopUpColorCodes.OceanBlue300, true, null, CgmGlanceResources.LowDataModeTitle,
            PopUpTextType.Headline5, true, true, 5);
        var studyCheckMarkIcon = new PopUpImage(PopUpResources.checkmark, PopUpResources.checkmark);
        var studyDevice = new PopUpLabel(PopUpResources.LowDataModeM1, true, PopUpResources.LowDataModeM1,
            null, PopUpTextType.SemiBold10, true, true, -1);
        var studyDeviceLocation = new PopUpLabel(PopUpResources.LowDataModeM2, true, PopUpResources.LowDataModeM2,
            null, PopUpTextType.Body2, true, true, 4);
        var studyButton = new PopUpButton(AppResB1Resources.ok, AppResB1Resources.ok, PopUpColorCodes.StatusOrange);
        return CommonPopUp.GetSingleButtonPopupWithDescriptionAndHelp(studyIcon, studyTitle, studyCheckMarkIcon, studyDevice, studyDeviceLocation, studyButton);
    }
}

public partial class LowPowerModePopUpView
{
    /// <summary>
    /// The title key is the same as in LowDataModePopUpView, CgmGlanceResources.LowDataModeTitle,
    /// but with last number 8. The body labels use 4 then 2.
    /// </summary>
    private static CommonPopUp GetCommonPopup(int offset)
    {
        var studyIcon = new PopUpImage(PopUpResources.MedLogoWithSwoosh, PopUpColorCodes.OceanBlue300);
        var studyTitle = new PopUpLabel(PopUpColorCodes.OceanBlue300, true, null, CgmGlanceResources.LowDataModeTitle,
            PopUpTextType.Headline5, true, true, 8);
        var studyCheckMarkIcon = new PopUpImage(PopUpResources.checkmark, PopUpResources.checkmark);
        var studyDevice = new PopUpLabel(PopUpResources.LowPowerM1, true, PopUpResources.LowPowerM1,
            null, PopUpTextType.Body2, true, true, 4);
        var studyDeviceLocation = new PopUpLabel(PopUpResources.LowPowerM2, true, PopUpResources.LowPowerM2,
           null, PopUpTextType.SemiBold6, true, true, 2);
        // The third argument is AppResB1Resources.settings here, where the two popups above pass a
        // PopUpColorCodes value.
        var studyButton = new PopUpButton(AppResB1Resources.ok, AppResB1Resources.ok, AppResB1Resources.settings);

        return CommonPopUp.GetSingleButtonPopupWithDescriptionAndHelp(studyIcon, studyTitle, studyCheckMarkIcon, studyDevice, studyDeviceLocation, studyButton);
    }
}
