namespace Pelvitix.PellaRel.Application.Core.ViewModels.PopUp.SignIn;

using System.Windows.Input;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Application.Core.ViewModels.SignUpSignIn;
using Pelvitix.PellaRel.Application.Core.Services.PopUpService;

/// <summary>
/// Invalid Monitor Type View Model
/// </summary>
public class InvalidMonitorTypeViewModel : ViewModelBase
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
        PopupButtonHandler?.Invoke(PopupButtonId.PopupButton1);
    }
}
