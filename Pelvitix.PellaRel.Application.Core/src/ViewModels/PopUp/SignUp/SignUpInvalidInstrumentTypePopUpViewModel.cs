using Pelvitix.PellaRel.Application.Core.Services.PopUpService;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Application.Core.ViewModels.SignUpSignIn;
using System.Windows.Input;

namespace Pelvitix.PellaRel.Application.Core.ViewModels.PopUp.SignUp
{
    /// <summary>
    /// The class contains the properties and methods for a SignUpInvalidInstrumentTypePopUpViewModel.
    /// </summary>
    public class SignUpInvalidInstrumentTypePopUpViewModel : ViewModelBase
    {
        #region Commands
        /// <summary>
        /// Gets the popup ok button command.
        /// </summary>
        /// <value>The popup ok button command.</value>
        public ICommand PopupOkCommand => new Command(PopupOkCommandExecuteAsync);

        /// <summary>
        /// Called when [pop up ok button tapped].
        /// </summary>
        private void PopupOkCommandExecuteAsync()
        {
            v_PopUpService.ClosePopUp();
            v_NavigationService.ReInitializeAsync<SignUpSignInViewModel>();
            PopupButtonHandler?.Invoke(PopupButtonId.PopupButton1);
        }
        #endregion
    }
}
