/*
 * Builds the content of a pop-up that asks for app location permission on Android Q and higher.
 * The content has an icon and a title, a help icon and label, three text descriptions, and a
 * cancel button and an open-settings button. All of it goes to the CommonPopUp factory for
 * two-button pop-ups with several descriptions and help. GetCommonPopup is static and creates new
 * objects on each call, so it shares no state with a view instance.
 */
using Pelvitix.PellaRel.Application.Core.Views.PopUp.Base;
using Pelvitix.PellaRel.Domain.Configuration.FeatureConfiguration;

namespace Pelvitix.PellaRel.Application.Core.Views.PopUp.PlatformStatusCheck;

public partial class AndroidQAndHigherAppLocationPermissionSettingsPopUpView : PopUpBase
{
    private static CommonPopUp GetCommonPopup()
    {
        var popUpImage = new PopUpImage(AppCoreConstants.AppLocationPermissionIcon, AppCoreConstants.AppLocationPermissionIcon);
        var popUpTitleLabel = new PopUpLabel(AppCoreConstants.AppLocationPermissionIcon, false, null, AppCoreConstants.EnableAppLocationPermissionAndroidQAndHigher);
        var helpImage = new PopUpImage(AppCoreConstants.PairingInfoIcon, AppCoreConstants.PairingInfoIcon);
        var helpLabel = new PopUpLabel(AppCoreConstants.PairingInfoTitle, false, AppCoreConstants.PairingInfoTitle);

        // The three description labels differ only in their Point0, Point1 and Point2 constants;
        // each passes its constant twice, a null fourth argument and TextType.Text.
        var detailedDescriptionLabel1 = new PopUpLabel(AppCoreConstants.PlatFormStatusCheckDetailDescriptionOptionsForSystemsV10Point0, false, AppCoreConstants.PlatFormStatusCheckDetailDescriptionOptionsForSystemsV10Point0, null, TextType.Text);
        var detailedDescriptionLabel2 = new PopUpLabel(AppCoreConstants.PlatFormStatusCheckDetailDescriptionOptionsForSystemsV10Point1, false, AppCoreConstants.PlatFormStatusCheckDetailDescriptionOptionsForSystemsV10Point1, null, TextType.Text);
        var detailedDescriptionLabel3 = new PopUpLabel(AppCoreConstants.PlatFormStatusCheckDetailDescriptionOptionsForSystemsV10Point2, false, AppCoreConstants.PlatFormStatusCheckDetailDescriptionOptionsForSystemsV10Point2, null, TextType.Text);

        // The list fixes the order Point0, Point1, Point2 in which the descriptions reach the
        // factory.
        var listOfPopUpLabels = new List<PopUpLabel> { detailedDescriptionLabel1, detailedDescriptionLabel2, detailedDescriptionLabel3 };

        // rudderButton carries the cancel text and ThickRight, and fireBaseButton carries the
        // open-settings texts; the factory receives them in that order.
        var rudderButton = new PopUpButton(AppCoreConstants.Cancel, AppCoreConstants.Cancel, AppCoreConstants.ThickRight);
        var fireBaseButton = new PopUpButton(AppCoreConstants.OpenMySettingsLabel, AppCoreConstants.OpenMySettingsLabel, AppCoreConstants.OpenSettingsLabel);

        return CommonPopUp.GetTwoButtonPopupWithMultipleDescriptionAndHelp(popUpImage, popUpTitleLabel, helpImage, helpLabel, listOfPopUpLabels,rudderButton,fireBaseButton);

    }
}
