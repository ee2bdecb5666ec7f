using Pelvitix.PellaRel.Application.Core.Views.PopUp.Base;
using Pelvitix.PellaRel.Domain.Configuration.FeatureConfiguration;

namespace Pelvitix.PellaRel.Application.Core.Views.PopUp.PlatformStatusCheck;

public class AndroidQAndHigherAppLocationPermissionSettingsPopUpView : PopUpBase
{
    private static CommonPopUp GetCommonPopup()
    {
        var popUpImage = new PopUpImage(AppCoreConstants.AppLocationPermissionIcon, AppCoreConstants.AppLocationPermissionIcon);
        var popUpTitleLabel = new PopUpLabel(AppCoreConstants.AppLocationPermissionIcon, false, null, AppCoreConstants.EnableAppLocationPermissionAndroidQAndHigher);
        var helpImage = new PopUpImage(AppCoreConstants.PairingInfoIcon, AppCoreConstants.PairingInfoIcon);
        var helpLabel = new PopUpLabel(AppCoreConstants.PairingInfoTitle, false, AppCoreConstants.PairingInfoTitle);

        var detailedDescriptionLabel1 = new PopUpLabel(AppCoreConstants.PlatFormStatusCheckDetailDescriptionOptionsForSystemsV10Point0, false, AppCoreConstants.PlatFormStatusCheckDetailDescriptionOptionsForSystemsV10Point0, null, TextType.SubText);
        var detailedDescriptionLabel2 = new PopUpLabel(AppCoreConstants.PlatFormStatusCheckDetailDescriptionOptionsForSystemsV10Point1, AllowMarkdown: true, AppCoreConstants.PlatFormStatusCheckDetailDescriptionOptionsForSystemsV10Point1, null, TextType.SubText, IsLinkText: true, bussinessLinkKey: DomainConstants.ShowHowInAppLocationTextSettingLink);
        var detailedDescriptionLabel3 = new PopUpLabel(AppCoreConstants.PlatFormStatusCheckDetailDescriptionOptionsForSystemsV10Point2, AllowMarkdown: true, AppCoreConstants.PlatFormStatusCheckDetailDescriptionOptionsForSystemsV10Point2, null, TextType.SubText, IsLinkText: true, bussinessLinkKey: DomainConstants.PermissionTextAppSettingsLink);

        var listOfPopUpLabels = new List<PopUpLabel> { detailedDescriptionLabel1, detailedDescriptionLabel2, detailedDescriptionLabel3 };

        var rudderButton = new PopUpButton(AppCoreConstants.Cancel, AppCoreConstants.Cancel, AppCoreConstants.ThickRight);
        var fireBaseButton = new PopUpButton(AppCoreConstants.OpenMySettingsLabel, AppCoreConstants.OpenMySettingsLabel, AppCoreConstants.OpenSettingsLabel);

        return CommonPopUp.GetTwoButtonPopupWithMultipleDescriptionAndHelp(popUpImage, popUpTitleLabel, helpImage, helpLabel, listOfPopUpLabels,rudderButton,fireBaseButton);

    }

    private static CommonPopUp GetCommonPopup(int i)
    {
        var popUpImage = new PopUpImage(AppCoreConstants.AppLocationPermissionIcon, AppCoreConstants.AppLocationPermissionIcon);
        var popUpTitleLabel = new PopUpLabel(AppCoreConstants.AppLocationPermissionIcon, false, AppCoreConstants.AppLocationPermissionIcon, null, TextType.H2, isMultiline: true, numberOfLines: 2);
        var helpImage = new PopUpImage(AppCoreConstants.PairingInfoIcon, AppCoreConstants.PairingInfoIcon);
        var helpLabel = new PopUpLabel(AppCoreConstants.PairingInfoTitle, false, AppCoreConstants.PairingInfoTitle, null, TextType.H4, isMultiline: true, numberOfLines: 6);

        var detailedDescriptionLabel1 = new PopUpLabel(AppCoreConstants.PlatFormStatusCheckDetailDescriptionOptionsForSystemsV10Point0, false, AppCoreConstants.PlatFormStatusCheckDetailDescriptionOptionsForSystemsV10Point0, null, TextType.SubText, isMultiline: true, numberOfLines: 8);
        var detailedDescriptionLabel2 = new PopUpLabel(AppCoreConstants.PlatFormStatusCheckDetailDescriptionOptionsForSystemsV10Point1, AllowMarkdown: true, AppCoreConstants.PlatFormStatusCheckDetailDescriptionOptionsForSystemsV10Point1, null, TextType.SubText, IsLinkText: true, bussinessLinkKey: DomainConstants.ShowHowInAppLocationTextSettingLink, isMultiline: true, numberOfLines: 3);
        var detailedDescriptionLabel3 = new PopUpLabel(AppCoreConstants.PlatFormStatusCheckDetailDescriptionOptionsForSystemsV10Point2, AllowMarkdown: true, AppCoreConstants.PlatFormStatusCheckDetailDescriptionOptionsForSystemsV10Point2, null, TextType.SubText, IsLinkText: true, bussinessLinkKey: DomainConstants.PermissionTextAppSettingsLink, isMultiline: true, numberOfLines: 4);

        var listOfPopUpLabels = new List<PopUpLabel> { detailedDescriptionLabel1, detailedDescriptionLabel2, detailedDescriptionLabel3 };

        var rudderButton = new PopUpButton(AppCoreConstants.Cancel, AppCoreConstants.Cancel, AppCoreConstants.ThickRight);
        var fireBaseButton = new PopUpButton(AppCoreConstants.OpenMySettingsLabel, AppCoreConstants.OpenMySettingsLabel, AppCoreConstants.OpenSettingsLabel);

        return CommonPopUp.GetTwoButtonPopupWithMultipleDescriptionAndHelp(popUpImage, popUpTitleLabel, helpImage, helpLabel, listOfPopUpLabels,rudderButton,fireBaseButton);

    }
}
