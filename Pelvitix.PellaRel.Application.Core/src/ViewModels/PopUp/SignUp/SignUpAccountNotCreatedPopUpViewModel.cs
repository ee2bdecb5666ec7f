using Pelvitix.PellaRel.Application.Core.Services.PopUpService;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Application.Core.ViewModels.SignUpSignIn;
using System.Windows.Input;

namespace Pelvitix.PellaRel.Application.Core.ViewModels.PopUp.SignUp
{
    /// <summary>
    /// The class contains the properties and methods for a SignUpAccountNotCreatedPopUpViewModel.
    /// </summary>
    public class SignUpAccountNotCreatedPopUpViewModel : ViewModelBase
    {
        /// <summary>
        /// Gets the popup ok button command.
        /// </summary>
        /// <value>The popup ok button command.</value>
        public ICommand PopupOkCommand => new Command(() =>
        {
            v_PopUpService.ClosePopUp();
            v_NavigationService.ReInitializeAsync<SignUpSignInViewModel>();
        });
    }
}
