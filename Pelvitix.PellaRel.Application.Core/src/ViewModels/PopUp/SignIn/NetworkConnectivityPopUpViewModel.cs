/*
 * Backs a sign-in pop-up offering device settings, close, or help. Close does more than dismiss:
 * after reporting No to the optional PopupButtonHandler, it compares the current app version with
 * versions stored on the user's account state, then either exits the app on iOS, sends a
 * not-logged-in user back to the sign-up/sign-in flow, or does nothing further. Help runs behind
 * an isProcessing flag so only one help navigation is in flight at a time.
 */
namespace Pelvitix.PellaRel.Application.Core.ViewModels.PopUp.SignIn;
using System.Windows.Input;
using Pelvitix.PellaRel.Application.Core.Resources;
using Pelvitix.PellaRel.Application.Core.Services.PopUpService;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Application.Core.ViewModels.PageSheet.Help;
using Pelvitix.PellaRel.Application.Core.ViewModels.SignUpSignIn;
using Pelvitix.PellaRel.Infrastructure.Utilities.CrossPlatformService;
using Pelvitix.PellaRel.Infrastructure.Utilities.DependencyService;

/// <summary>
/// The NetworkConnectivityPopUpViewModel class.
/// </summary>
public class NetworkConnectivityPopUpViewModel : ViewModelBase
{
    /// <summary>
    /// True while a help navigation is being awaited; OpenHelpExecute checks it to drop taps that
    /// arrive before the previous navigation finishes.
    /// </summary>
    private bool isProcessing;

    #region Commands

    /// <summary>
    /// Gets the Settings Pop Up Command.
    /// </summary>
    public ICommand SettingsPopUpCommand
    {
        get { return new Command(SettingsPopUpCommandExecute); }
    }

    /// <summary>
    /// Gets the Close Pop Up Command.
    /// </summary>  
    public ICommand ClosePopUpCommand
    {
        get { return new Command(ClosePopUpExecute); }
    }

    /// <summary>
    /// Gets the open Help.
    /// </summary>
    public ICommand TapCommand
    {
        get { return new Command(TapCommandExecute); }
    }
    #endregion

    #region PopUpActions

    private void SettingsPopUpCommandExecute()
    {
        // Opens the device settings through LaunchSettings rather than the app detail page.
        ViewModelLocator.Resolve<IDependencyService>().Get<ILaunchHelper>().LaunchSettings();
        this.PopUpService.ClosePopUp();
        this.PopupButtonHandler?.Invoke(PopupButtonId.PopupButtonSetting);
    }

    private void ClosePopUpExecute()
    {
        this.PopUpService.ClosePopUp();
        this.PopupButtonHandler?.Invoke(PopupButtonId.No);

        // Current app version, compared below with the version fields of the user's account state.
        var version = CrossPlatformService.GetAppVersionInfo();
        // The iOS test runs first: if the version last checked against the allowed list differs
        // from the current one, the app is closed and no navigation happens. On other platforms
        // this test is false and evaluation falls to the else-if.
        if (CrossPlatformService.GetDevicePlatformInfo() == DevicePlatformInfo.iOS && this.PellaRelUser.UserAccountState.AllowedlistCheckedVersion != version)
        {
            ViewModelLocator.Resolve<IDependencyService>().Get<ICloseApplication>().closeApplication();
        }
        else if (this.PellaRelUser.UserAccountState.TermsOfServiceAgreedVersion == version && this.PellaRelUser.UserAccountState.PrivacyStatementAgreedVersion == version)
        {
            // Reached only when both the terms and privacy agreed versions equal the current
            // version; for example, with version 3.1, terms 3.1 and privacy 3.0, nothing further
            // happens after the close.
            if (!this.PellaRelUser.HasUserLoggedIn())
            {
                // Resets navigation to the sign-up/sign-in page without awaiting it; a logged-in
                // user stays where they are.
                this.NavigationService.ReInitializeAsync<SignUpSignInViewModel>(null);
            }
        }
    }

    private async void TapCommandExecute()
    {
        await this.OpenHelpExecute();
    }

    private async Task OpenHelpExecute()
    {
        // A second tap during an in-flight navigation returns at once.
        if (this.isProcessing)
        {
            return;
        }

        this.isProcessing = true;

        await NavigationService.NavigateToModalAsync<HelpPageSheetViewModel>(AppResources.UniversalLinkHelpPath).ConfigureAwait(true);

        // Cleared only after the modal navigation task completes.
        this.isProcessing = false;
    }
    #endregion
}
