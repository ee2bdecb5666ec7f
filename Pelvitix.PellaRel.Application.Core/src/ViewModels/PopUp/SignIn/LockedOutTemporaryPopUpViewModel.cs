namespace Pelvitix.PellaRel.Application.Core.ViewModels.PopUp.SignIn;

using System.Windows.Input;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Application.Core.ViewModels.SignUpSignIn;

/// <summary>
/// This is locked out temp popup view model
/// </summary>
public class LockedOutTemporaryPopUpViewModel : ViewModelBase
{
    /// <summary>
    /// Define a command to Close the Popup
    /// </summary>
    public ICommand ClosePopUpCommand => new Command(PopupCancelCommandExecute);

    /// <summary>
    /// Closes the Popup
    /// </summary>
    private void PopupCancelCommandExecute()
    {
        v_PopUpService.ClosePopUp();
        v_NavigationService.NavigateToAsync<SignUpSignInViewModel>(null, false, true);
    }
}
