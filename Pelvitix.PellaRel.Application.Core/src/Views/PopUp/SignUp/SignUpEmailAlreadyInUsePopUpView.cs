/*
 * Builds the sign-up popup content for an email that is already in use. An image, a heading, a
 * description and one button are taken from AppResources and merged by
 * CommonPopUp.GetSingleButtonPopupWithDescription.
 */
using CommonPopUp = Pelvitix.PellaRel.Application.Core.Views.PopUp.Base.CommonPopUp;
using PopUpImage = Pelvitix.PellaRel.Application.Core.Views.PopUp.Base.PopUpImage;
using PopUpLabel = Pelvitix.PellaRel.Application.Core.Views.PopUp.Base.PopUpLabel;
using PopUpButton = Pelvitix.PellaRel.Application.Core.Views.PopUp.Base.PopUpButton;
using PopUpBase = Pelvitix.PellaRel.Application.Core.Views.PopUp.Base.PopUpBase;

namespace Pelvitix.PellaRel.Application.Core.Views.PopUp.SignUp
{
    public class SignUpEmailAlreadyInUsePopUpView : PopUpBase
    {
        #region Commmon PopUp
        /// <summary>
        /// Unlike the other two sign-up popup builders, this one takes no parameter, so no error
        /// code can reach the popup.
        /// </summary>
        private static CommonPopUp GetCommonPopup()
        {
            PopUpImage popupImage = new PopUpImage(AppResources.OopsImage, AppResources.OopsImage);
            PopUpLabel heading = new PopUpLabel(AppResources.EmailNotRegisteredInCarlink, false, AppResources.EmailNotRegisteredInCarlink);
            PopUpLabel descriptionText = new PopUpLabel(AppResources.PleaseCheckAndEnterTheEmailThatIsRegisteredInCarelink, false, AppResources.PleaseCheckAndEnterTheEmailThatIsRegisteredInCarelink);
            PopUpButton popupButton = new PopUpButton(AppResources.Ok, AppResources.Ok, AppResources.Retry);

            // null is passed where the other sign-up popups pass their optional error-code label.
            return CommonPopUp.GetSingleButtonPopupWithDescription(popupImage, heading, descriptionText, popupButton,null);
        }
        #endregion
    }
}
