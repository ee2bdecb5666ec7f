/*
 * Builds the content for a single-button popup shown when a sign-up account is not created. An
 * image, a heading, a description and one button come from AppResources and are combined by
 * CommonPopUp.GetSingleButtonPopupWithDescription. An extra error-code label is added only when
 * the caller supplies an ErrorCodeContainer.
 */
using CommonPopUp = Pelvitix.PellaRel.Application.Core.Views.PopUp.Base.CommonPopUp;
using PopUpImage = Pelvitix.PellaRel.Application.Core.Views.PopUp.Base.PopUpImage;
using PopUpLabel = Pelvitix.PellaRel.Application.Core.Views.PopUp.Base.PopUpLabel;
using PopUpButton = Pelvitix.PellaRel.Application.Core.Views.PopUp.Base.PopUpButton;
using PopUpBase = Pelvitix.PellaRel.Application.Core.Views.PopUp.Base.PopUpBase;
using Pelvitix.PellaRel.Application.Core.Services.Common;

namespace Pelvitix.PellaRel.Application.Core.Views.PopUp.SignUp
{
    public class SignUpAccountNotCreatedPopUpView : PopUpBase
    {
        #region Commmon PopUp
        /// <summary>
        /// param is untyped; any value other than an ErrorCodeContainer, including the default
        /// null, gives a popup with no error-code label.
        /// </summary>
        private static CommonPopUp GetCommonPopup(object param = null)
        {
            PopUpImage popupImage = new PopUpImage(AppResources.OopsImage, AppResources.OopsImage);
            PopUpLabel heading = new PopUpLabel(AppResources.RetryLimit, false, AppResources.RetryLimit);
            PopUpLabel descriptionText = new PopUpLabel(AppResources.RetrieveCareDataFail, false, AppResources.RetrieveCareDataFail);
            PopUpButton popupButton = new PopUpButton(AppResources.Ok, AppResources.Ok, AppResources.Retry);
            // Stays null unless the type test below matches, and is then passed on as null.
            PopUpLabel descriptionErrorText = null;

            if (param is ErrorCodeContainer errorCodeContainer)
            {
                // The container's ErrorCode is cast to int and given as the label's final
                // constructor argument, next to the ErrorCodeConstant text.
                descriptionErrorText = new PopUpLabel(AppResources.ErrorCodeConstant, false, AppResources.ErrorCodeConstant, null, Microsoft.Maui.TextType.Text, false, false, (int)errorCodeContainer?.ErrorCode);
            }
            return CommonPopUp.GetSingleButtonPopupWithDescription(popupImage, heading,descriptionText, popupButton, descriptionErrorText);
        }
        #endregion
    }
}
