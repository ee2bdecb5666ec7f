/*
 * Backs a permission-settings pop-up whose view can bind three actions: open the app's detail
 * settings, close, or open help. The settings and close actions both dismiss the pop-up through
 * the shared PopUpService and then report which button was pressed to the optional
 * PopupButtonHandler, so the opener learns the choice only after dismissal. Help leaves the pop-up
 * open and starts a modal help page.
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
/// The AndroidQAndHigherAppLocationPermissionSettingsPopUpViewModel class.
/// </summary>
public class AndroidQAndHigherAppLocationPermissionSettingsPopUpViewModel : ViewModelBase
{
    #region Commands

    /// <summary>
    /// Gets the Application Location Permission PopUp Close Command.
    /// </summary>
    public ICommand ApplicationLocationPermissionPopUpCloseCommand
    {
        // Each read builds a new Command around the handler, so a binding that reads the property
        // twice gets two distinct instances.
        get { return new Command(PopUpCloseCommandExecute); }
    }

    /// <summary>
    /// Gets the Application Location Permission PopUp Settings Command.
    /// </summary>
    public ICommand ApplicationLocationPermissionPopUpSettingsCommand
    {
        get { return new Command(PopUpSettingsCommandExecute); }
    }

    /// <summary>
    /// Gets the AndroidQAndHigherAppLocationPermissionSettingsPopUpHelpCommand.
    /// </summary>
    /// <value>The AndroidQAndHigherAppLocationPermissionSettingsPopUpHelpCommand command.</value>
    public ICommand AndroidQAndHigherAppLocationPermissionSettingsPopUpHelpCommand
    {
        get { return new Command(AndroidQAndHigherAppLocationPermissionPopUpHelpCommandExecute); }
    }
    #endregion

    #region PopUpActions

    private void PopUpSettingsCommandExecute()
    {
        // Opens the app's detail settings before dismissing, using a launch helper resolved from
        // the dependency service on every call.
        ViewModelLocator.Resolve<IDependencyService>().Get<ILaunchHelper>().LaunchApplicationDetailSettings();
        this.PopUpService.ClosePopUp();
        // PopupButtonSetting tells the opener that settings was chosen; with no handler set, the
        // null-conditional makes this a no-op.
        this.PopupButtonHandler?.Invoke(PopupButtonId.PopupButtonSetting);
    }

    private void PopUpCloseCommandExecute()
    {
        this.PopUpService.ClosePopUp();
        // PopupButton1 marks the close choice, distinct from the settings id above.
        this.PopupButtonHandler?.Invoke(PopupButtonId.PopupButton1);
    }

    private void AndroidQAndHigherAppLocationPermissionPopUpHelpCommandExecute()
    {
        // Starts modal navigation to help with the universal help path and returns without
        // awaiting it; the pop-up itself is not closed.
        NavigationService.NavigateToModalAsync<HelpPageSheetViewModel>(AppResources.UniversalLinkHelpPath).ConfigureAwait(true);
    }
    #endregion
}
