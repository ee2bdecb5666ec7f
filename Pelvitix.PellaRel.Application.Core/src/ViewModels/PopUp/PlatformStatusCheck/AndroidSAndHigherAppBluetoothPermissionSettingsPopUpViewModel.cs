/*
 * Backs a pop-up that offers three bound actions: open the app's detail settings, close, or open
 * help. Settings and close both dismiss through PopUpService and then pass a button id to the
 * optional PopupButtonHandler, PopupButtonSetting for settings and PopupButton1 for close, so the
 * caller can tell the two choices apart. Help only starts modal navigation and leaves the pop-up
 * visible.
 */
namespace Pelvitix.PellaRel.Application.Core.ViewModels.PopUp.PlatformStatusCheck;

using System.Diagnostics.Tracing;
using System.Windows.Input;
using Pelvitix.PellaRel.Application.Core.Resources;
using Pelvitix.PellaRel.Application.Core.Services.PopUpService;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Application.Core.ViewModels.PageSheet.Help;
using Pelvitix.PellaRel.Infrastructure.Utilities.DependencyService;

/// <summary>
/// The AndroidSAndHigherAppBluetoothPermissionSettingsPopUpViewModel class.
/// </summary>
public class AndroidSAndHigherAppBluetoothPermissionSettingsPopUpViewModel : ViewModelBase
{
    #region Commands

    /// <summary>
    /// Gets the Application Bluetooth Permission PopUp Settings Command.
    /// </summary>
    public ICommand ApplicationBluetoothPermissionPopUpSettingsCommand
    {
        // A new Command is created on every read of this property.
        get { return new Command(PopUpSettingsCommandExecute); }
    }

    /// <summary>
    /// Gets the Application Bluetooth Permission PopUp Close Command.
    /// </summary>
    public ICommand ApplicationBluetoothPermissionPopUpCloseCommand
    {
        get { return new Command(PopUpCloseCommandExecute); }
    }

    /// <summary>
    /// Gets the AndroidSAndHigherAppBluetoothPermissionSettingsPopUpHelpCommand.
    /// </summary>
    /// <value>The AndroidSAndHigherAppBluetoothPermissionSettingsPopUpHelpCommand command.</value>
    public ICommand AndroidSAndHigherAppBluetoothPermissionSettingsPopUpHelpCommand
    {
        get { return new Command(AndroidSAndHigherAppBluetoothPermissionSettingsPopUpHelpCommandExecute); }
    }

    #endregion

    #region PopUpActions

    private void PopUpSettingsCommandExecute()
    {
        // The settings screen is launched first, then the pop-up is closed, so the pop-up is gone
        // when the user returns.
        ViewModelLocator.Resolve<IDependencyService>().Get<ILaunchHelper>().LaunchApplicationDetailSettings();
        this.PopUpService.ClosePopUp();
        // Reported after closing; if no handler was assigned, nothing is reported.
        this.PopupButtonHandler?.Invoke(PopupButtonId.PopupButtonSetting);
    }

    private void PopUpCloseCommandExecute()
    {
        this.PopUpService.ClosePopUp();
        // PopupButton1 is the close id the opener checks for.
        this.PopupButtonHandler?.Invoke(PopupButtonId.PopupButton1);
    }

    private void AndroidSAndHigherAppBluetoothPermissionSettingsPopUpHelpCommandExecute()
    {
        // Fire-and-forget navigation to the help page; the pop-up remains open beneath it.
        NavigationService.NavigateToModalAsync<HelpPageSheetViewModel>(AppResources.UniversalLinkHelpPath).ConfigureAwait(true);
    }

    #endregion

}
