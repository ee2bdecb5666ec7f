namespace Pelvitix.PellaRel.Application.Core.ViewModels.PopUp.SignIn;

using System.Windows.Input;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Application.Core.ViewModels.PageSheet.Help;
using Pelvitix.PellaRel.Application.Core.ViewModels.SignUpSignIn;
using Pelvitix.PellaRel.Application.Core.Services.PopUpService;
using Pelvitix.PellaRel.Core.Utility;

/// <summary>
/// class used for InProgressElsewherePopup.
/// </summary>
public class InProgressElsewherePopUpViewModel : ViewModelBase
{
    /// <summary>
    /// Define a command for navigating to the sign up / sign in screen
    /// </summary>
    public ICommand NavigateToSignUpLogInCommand => new Command(async () => await SignInScreenUserInteractionResult1Async());

    /// <summary>
    /// Define a command for Closing the popup
    /// </summary>
    public ICommand ClosePopUpCommand => new Command(ClosePopUp);

    /// <summary>
    /// Define a command for TapHelp
    /// </summary>
    public ICommand TapHelpCommand => new Command(async () => await HelpButtonInteractionResultAsync());

    /// <summary>
    /// Navigate to Sign up log in
    /// </summary>
    /// <returns></returns>
    private async Task SignInScreenUserInteractionResult1Async()
    {
        v_PopUpService.ClosePopUp();
        await v_NavigationService.ReInitializeAsync<SignUpSignInViewModel>(null);
        PopupButtonHandler?.Invoke(PopupButtonId.PopupButton1);
    }

    /// <summary>
    /// ClosePopup
    /// </summary>
    private void ClosePopUp()
    {
        v_PopUpService.ClosePopUp();
    }

    /// <summary>
    /// Method to Navigate from popup to help page sheet
    /// </summary>
    private async Task HelpButtonInteractionResultAsync()
    {
        await v_NavigationService.NavigateToModalAsync<HelpPageSheetViewModel>(DefaultPageIndex.SignUpSignInPage, null);
    }
}
