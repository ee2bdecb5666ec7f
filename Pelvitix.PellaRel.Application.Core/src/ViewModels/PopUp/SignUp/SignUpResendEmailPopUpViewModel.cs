using System.Windows.Input;
using Pelvitix.PellaRel.Application.Core.Services.PopUpService;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;

namespace Pelvitix.PellaRel.Application.Core.ViewModels.PopUp.SignUp
{
    /// <summary>
    /// The class contains the properties and methods for a SignUpResendEmailPopUpViewModel.
    /// </summary>
    public class SignUpResendEmailPopUpViewModel : ViewModelBase
    {
        #region Commands
        /// <summary>
        /// Gets the popup ok button command.
        /// </summary>
        /// <value>The popup ok button command.</value>
        public ICommand PopupOkCommand => new Command(() =>
        {
            v_PopUpService.ClosePopUp();
        });
        #endregion

    }
}
