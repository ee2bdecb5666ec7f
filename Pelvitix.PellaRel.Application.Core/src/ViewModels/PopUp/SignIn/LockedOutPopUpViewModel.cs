namespace Pelvitix.PellaRel.Application.Core.ViewModels.PopUp.SignIn;

using System.Windows.Input;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Application.Core.ViewModels.SignUpSignIn;
using Pelvitix.PellaRel.Application.Core.Services.PopUpService;

/// <summary>
/// This is Locked out popup view model
/// </summary>
public class LockedOutPopUpViewModel : ViewModelBase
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
        v_NavigationService.ReInitializeAsync<SignUpSignInViewModel>(null);
        PopupButtonHandler?.Invoke(PopupButtonId.PopupButton1);
    }
}
