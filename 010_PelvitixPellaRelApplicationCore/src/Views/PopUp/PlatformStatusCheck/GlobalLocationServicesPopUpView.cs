using Pelvitix.PellaRel.Application.Core.Utilities.ApplicationContainer;
using Pelvitix.PellaRel.Application.Core.Views.PopUp.Base;
using Microsoft.Maui.Controls;

namespace Pelvitix.PellaRel.Application.Core.Views.PopUp.PlatformStatusCheck;

public class GlobalLocationServicesPopUpView : PopUpBase
{
    /// <summary>
    /// Method to returns the pop up
    /// </summary>
    private static CommonPopUp GetCommonPopup()
    {
        PopUpImage popUpImage = new(PopUpConstants.DevicesImage, PellaRelStringsV1.ContainLocation);
        PopUpLabel popUpHeader = new(PellaRelStringsV1.ContainLocation, false, null, PellaRelStringsV1.ForThePellaRelToDetect);
        PopUpImage alarmToggleImage = new(PopUpConstants.LocationDisabledImage, PopUpConstants.LocationDisabledLabelText);
        PopUpLabel alarmImageLabel = new(PellaRelStringsV1.LocationAlertsTurnedOff, false, PellaRelStringsV1.LocationAlertsTurnedOff);
        PopUpLabel popUpContentLabel = new(PellaRelStringsV1.PleaseTurnOnLocation, false, PellaRelStringsV1.PleaseTurnOnLocation);

        PopUpButton leftPopUpButton = new(PellaRelStringsV1.Generic_Settings_Heading, PellaRelStringsV1.Generic_Settings_Heading, PellaRelStringsV1.EnableSettings);
        PopUpButton rightPopUpButton = new(PopUpConstants.UpdateAllOn, PopUpConstants.UpdateAllOn, "");
        return CommonPopUp.GetTwoButtonPopupWithDescriptionAndHelp(popUpImage, popUpHeader, alarmToggleImage, alarmImageLabel,
            popUpContentLabel, leftPopUpButton, rightPopUpButton, null);
    }

    /// <summary>
    /// Method to returns the pop up for settings page
    /// </summary>
    private static CommonPopUp GetCommonPopup(int settingsPopup)
    {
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
