/*
 * Assembles the content of a two-button popup about location being turned off, combining an image,
 * a header, a location-disabled image with its label, a content label and two buttons in one
 * CommonPopUp.GetTwoButtonPopupWithDescriptionAndHelp call.
 */
using Pelvitix.PellaRel.Application.Core.Views.PopUp.Base;
using Microsoft.Maui.Controls;

namespace Pelvitix.PellaRel.Application.Core.Views.PopUp.PlatformStatusCheck;

public partial class GlobalLocationServicesPopUpView : PopUpBase
{
    /// <summary>
    /// Method to returns the pop up
    /// </summary>
    private static CommonPopUp GetCommonPopup()
    {
        PopUpImage popUpImage = new(PopUpConstants.DevicesImage, PellaRelStringsV1.ContainLocation);
        // The header text is also the image's second argument, and its fourth argument is a string
        // resource.
        PopUpLabel popUpHeader = new(PellaRelStringsV1.ContainLocation, false, null, PellaRelStringsV1.ForThePellaRelToDetect);
        PopUpImage alarmToggleImage = new(PopUpConstants.LocationDisabledImage, PopUpConstants.LocationDisabledLabelText);
        // This label passes the same string as its text and as its third argument.
        PopUpLabel alarmImageLabel = new(PellaRelStringsV1.LocationAlertsTurnedOff, false, PellaRelStringsV1.LocationAlertsTurnedOff);
        PopUpLabel popUpContentLabel = new(PellaRelStringsV1.PleaseTurnOnLocation, false, PellaRelStringsV1.PleaseTurnOnLocation);

        PopUpButton leftPopUpButton = new(PellaRelStringsV1.Generic_Settings_Heading, PellaRelStringsV1.Generic_Settings_Heading, PellaRelStringsV1.EnableSettings);
        // Unlike the settings button, this button uses one constant for its first two arguments
        // and an empty string as its third.
        PopUpButton rightPopUpButton = new(PopUpConstants.UpdateAllOn, PopUpConstants.UpdateAllOn, "");
        // Arguments are positional and several share a type, so the order must match the builder's
        // parameters; the trailing null fills the last one.
        return CommonPopUp.GetTwoButtonPopupWithDescriptionAndHelp(popUpImage, popUpHeader, alarmToggleImage, alarmImageLabel,
            popUpContentLabel, leftPopUpButton, rightPopUpButton, null);
    }

}
