/*
 * Backs an informational pop-up with no settings action. One command dismisses it through
 * PopUpService and reports PopupButton1 to the optional PopupButtonHandler; the other opens the
 * help page modally while the pop-up stays up. Both command properties create a fresh Command on
 * each read.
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
/// The AndroidSAndHigherAppBluetoothPermissionInfoPopUpViewModel class.
/// </summary>
public class AndroidSAndHigherAppBluetoothPermissionInfoPopUpViewModel : ViewModelBase
{
    #region Commands

    /// <summary>
    /// Gets the Application Bluetooth Permission PopUp Close Command.
    /// </summary>
    public ICommand ApplicationBluetoothPermissionPopUpCloseCommand
    {
        get { return new Command(PopUpCloseCommandExecute); }
    }

    /// <summary>
    /// Gets the AndroidSAndHigherAppBluetoothPermissionInfoPopUpHelpCommand.
    /// </summary>
    /// <value>The AndroidSAndHigherAppBluetoothPermissionInfoPopUpHelpCommand command.</value>
    public ICommand AndroidSAndHigherAppBluetoothPermissionInfoPopUpHelpCommand
    {
        get { return new Command(AndroidSAndHigherAppBluetoothPermissionInfoPopUpHelpCommandExecute); }
    }
    #endregion

    #region PopUpActions

    private void PopUpCloseCommandExecute()
    {
        this.PopUpService.ClosePopUp();
        // The handler runs after ClosePopUp, so the opener sees the pop-up already dismissed; a
        // null handler means nothing is reported.
        this.PopupButtonHandler?.Invoke(PopupButtonId.PopupButton1);
    }

    private void AndroidSAndHigherAppBluetoothPermissionInfoPopUpHelpCommandExecute()
    {
        string helpPath = AppResources.UniversalLinkHelpPath;
        // The navigation task is not awaited, so this method returns before the help page appears.
        NavigationService.NavigateToModalAsync<HelpPageSheetViewModel>(helpPath).ConfigureAwait(true);
    }

    #endregion
}
