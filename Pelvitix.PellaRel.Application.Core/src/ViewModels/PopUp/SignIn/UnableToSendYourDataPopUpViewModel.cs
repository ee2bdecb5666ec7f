/*
 * Backs a pop-up whose only action dismisses it and restarts navigation at the sign-up/sign-in
 * page.
 */
namespace Pelvitix.PellaRel.Application.Core.ViewModels.PopUp.SignIn;

using System.Windows.Input;
using Pelvitix.PellaRel.Application.Core.Services.PopUpService;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Application.Core.ViewModels.SignUpSignIn;

/// <summary>
/// The UnableToSendYourDataPopUpViewModel class.
/// </summary>
public class UnableToSendYourDataPopUpViewModel : ViewModelBase
{
    #region Commands

    /// <summary>Gets the Close Pop Up Command.</summary>    
    public ICommand ClosePopUpCommand
    {
        get { return new Command(ClosePopUpExecute); }
    }

    /// <summary>
    /// This async void wrapper lets the synchronous Command run the awaitable close sequence.
    /// </summary>
    private async void ClosePopUpExecute()
    {
        await this.PopupCancelCommandExecute();
    }

    private async Task PopupCancelCommandExecute()
    {
        this.PopUpService.ClosePopUp();
        // Awaited, so the PopupButton1 report below reaches the optional handler only after
        // navigation has been reinitialized.
        await NavigationService.ReInitializeAsync<SignUpSignInViewModel>(null);
        this.PopupButtonHandler?.Invoke(PopupButtonId.PopupButton1);
    }
    #endregion
}
