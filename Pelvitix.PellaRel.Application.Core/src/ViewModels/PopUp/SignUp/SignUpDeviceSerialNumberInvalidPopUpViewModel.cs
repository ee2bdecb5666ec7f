using Pelvitix.PellaRel.Application.Core.ViewModels.Common;

namespace Pelvitix.PellaRel.Application.Core.ViewModels.PopUp.SignUp
{
    /// <summary>
    /// The class contains the properties and methods for a SignUpDeviceSerialNumberInvalidPopUpViewModel.
    /// </summary>
    public class SignUpDeviceSerialNumberInvalidPopUpViewModel : ViewModelBase
    {
        #region Methods
        public override void GoBack()
        {
            v_PopUpService.ClosePopUp();
            base.GoBack();
        }
        #endregion
    }
}
