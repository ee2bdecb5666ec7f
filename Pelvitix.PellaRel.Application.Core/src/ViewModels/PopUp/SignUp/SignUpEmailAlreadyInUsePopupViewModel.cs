using Pelvitix.PellaRel.Application.Core.Services.PopUpService;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using System.Windows.Input;

namespace Pelvitix.PellaRel.Application.Core.ViewModels.PopUp.SignUp
{
    /// <summary>
    /// The class contains the properties and methods for a SignUpEmailAlreadyInUsePopUpViewModel.
    /// </summary>
    public class SignUpEmailAlreadyInUsePopUpViewModel : ViewModelBase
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
            v_CrossPlatformService.InvokeOnMainThread(() => {
                v_PopUpService.ClosePopUp();
                PopupButtonHandler?.Invoke(PopupButtonId.PopupButton1);
            });
        }
        #endregion
    }
}
