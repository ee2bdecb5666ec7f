/*
 * Assembles the content of a two-button popup about Bluetooth sharing being turned off, combining
 * an image, a header, a Bluetooth-disabled image with its label, a content label and two buttons
 * in one CommonPopUp.GetTwoButtonPopupWithDescriptionAndHelp call.
 */
using Pelvitix.PellaRel.Application.Core.Views.PopUp.Base;
using Microsoft.Maui.Controls;

namespace Pelvitix.PellaRel.Application.Core.Views.PopUp.PlatformStatusCheck;

/// <summary>
/// Class BluetoothSharingPermissionDeniedView
/// </summary>
public partial class BluetoothSharingPermissionDeniedView : PopUpBase
{
    /// <summary>
    /// Method to Get Common Popup
    /// </summary>
    private static CommonPopUp GetCommonPopup()
    {
        // The header string is also the image's second argument, so the image and the header carry
        // the same text.
        PopUpImage popUpImage = new(PopUpConstants.DevicesImage, PellaRelStringsV1.BluetoothSharingTurnedOff_Header);
        PopUpLabel popUpHeader = new(PellaRelStringsV1.BluetoothSharingTurnedOff_Header, false, null, PopUpConstants.ContainBluetooth);
        PopUpImage toggleImage = new(PopUpConstants.BluetoothDisabledImage, PopUpConstants.BluetoothDisabledLabelText);
        // The label under the disabled image reuses the header string for both its text and its
        // third argument.
        PopUpLabel toggleImageLabel = new(PellaRelStringsV1.BluetoothSharingTurnedOff_Header, false, PellaRelStringsV1.BluetoothSharingTurnedOff_Header);
        PopUpLabel popUpContentLabel = new(PellaRelStringsV1.ToUseTheApp1, false, PellaRelStringsV1.ToUseTheApp1);

        PopUpButton leftPopUpButton = new(PellaRelStringsV1.Generic_Settings_Heading, PellaRelStringsV1.Generic_Settings_Heading, PellaRelStringsV1.EnableSettings);
        // Unlike the settings button, this button uses one constant for its first two arguments
        // and an empty string as its third.
        PopUpButton rightPopUpButton = new(PopUpConstants.UpdateAllOn, PopUpConstants.UpdateAllOn, "");
        // Arguments are positional and several share a type, so swapping two images or two labels
        // would still compile; the trailing null fills the last parameter.
        return CommonPopUp.GetTwoButtonPopupWithDescriptionAndHelp(popUpImage, popUpHeader, toggleImage, toggleImageLabel,
            popUpContentLabel, leftPopUpButton, rightPopUpButton, null);
    }

}
