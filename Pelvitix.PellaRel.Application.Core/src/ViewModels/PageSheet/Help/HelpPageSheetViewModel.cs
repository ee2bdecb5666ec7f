/*
 * Drives a help sheet that shows a local help document chosen either from the user's state or by
 * the caller. The constructor picks enrolled or pending help from the logged-in user's account
 * state. It then builds a close command and a URL to a fixed document under the language-specific
 * help folder, and registers that command for back navigation. InitializeAsync later switches to
 * modal help, replacing both flags, the command and the URL with ones for the document name passed
 * in. While in modal help, the Android back button closes the sheet directly instead of reaching
 * the base handler.
 */
using Serilog;
using System.IO;
using System.Windows.Input;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Microsoft.Maui.Controls;
using Pelvitix.PellaRel.Domain.Configuration.AppConfiguration;
using static Pelvitix.PellaRel.Domain.Configuration.AppConfiguration.AppConfiguration;
using Pelvitix.PellaRel.Infrastructure.Platform.PlatformServices;
using System.Threading.Tasks;
namespace Pelvitix.PellaRel.Application.Core.ViewModels.PageSheet.Help;

public class HelpPageSheetViewModel : PageSheetViewModelBase
{
    private string _helpUrl;
    private bool _showPatientEnrolledHelp;
    private bool _showPatientPendingForEnrollmentHelp;
    private bool _showModalHelp;
    private ICommand _navCommand;

    /// <summary>
    /// Logger tagged with this class name as its source context, fetched through ForContext on each
    /// access.
    /// </summary>
    private static ILogger Log => Serilog.Log.Logger.ForContext(nameof(HelpPageSheetViewModel), null, false);

    /// <summary>
    /// Close command that is also registered for back navigation; its setter raises no change
    /// notification, unlike the other properties.
    /// </summary>
    public ICommand NavCommand
    {
        get
        {
            return _navCommand;
        }
        private set
        {
            _navCommand = value;
        }
    }

    /// <summary>
    /// Full path of the help document: asset root, then the language help folder, then the document
    /// name.
    /// </summary>
    public string HelpUrl
    {
        get
        {
            return _helpUrl;
        }
        set
        {
            SetProperty(ref _helpUrl, value, "HelpUrl");
        }
    }
    public bool ShowPatientEnrolledHelp
    {
        get
        {
            return _showPatientEnrolledHelp;
        }
        set
        {
            SetProperty(ref _showPatientEnrolledHelp, value, "ShowPatientEnrolledHelp");
        }
    }
    public bool ShowPatientPendingForEnrollmentHelp
    {
        get
        {
            return _showPatientPendingForEnrollmentHelp;
        }
        set
        {
            SetProperty(ref _showPatientPendingForEnrollmentHelp, value, "ShowPatientPendingForEnrollmentHelp");
        }
    }
    /// <summary>
    /// Becomes true only in InitializeAsync, and switches the Android back button to closing the
    /// modal directly.
    /// </summary>
    public bool ShowModalHelp
    {
        get
        {
            return _showModalHelp;
        }
        set
        {
            SetProperty(ref _showModalHelp, value, "ShowModalHelp");
        }
    }
    public HelpPageSheetViewModel()
    {
        // Enrolled help needs all three: a logged-in user, an enrolled patient and a confirmed
        // account name. For example, a user who is logged in and enrolled but unconfirmed gets
        // false, so pending help shows instead.
        ShowPatientEnrolledHelp = v_PellaRelUser.HasUserLoggedIn() && v_PellaRelUser.UserAccountState.IsPatientEnrolled && v_PellaRelUser.UserAccountState.IsUserAccountNameConfirmed;
        ShowPatientPendingForEnrollmentHelp = !ShowPatientEnrolledHelp;
        // Both branches end in CloseHelpAsync; enrolled mode only adds the
        // CloseSheetCommandExecute step.
        if (ShowPatientEnrolledHelp)
        {
            NavCommand = new Command(async () =>
            {
                await CloseSheetCommandExecute();
            });
        }
        else
        {
            NavCommand = new Command(async () =>
            {
                await CloseHelpAsync();
            });
        }
        // Default document is a fixed name inside the language help folder; InitializeAsync may
        // overwrite it.
        HelpUrl = Path.Combine(GetHelpFilePath(), "tandemawareDiabetes");
        RegisterBackButton(NavCommand);
    }

    public override Task InitializeAsync(object navigationData)
    {
        string helpHtmlDocumentName = string.Empty;
        // The cast throws for navigation data that is not a string; null or empty leaves the name
        // empty, so Path.Combine returns the help folder itself.
        if (!string.IsNullOrEmpty((string)navigationData))
        {
            helpHtmlDocumentName = (string)navigationData;
        }
        // Modal mode hides both user-state help sections, whatever the constructor chose.
        ShowModalHelp = true;
        ShowPatientEnrolledHelp = false;
        ShowPatientPendingForEnrollmentHelp = false;
        NavCommand = new Command(async () =>
        {
            await CloseSheetCommandExecute();
        });
        HelpUrl = Path.Combine(GetHelpFilePath(), helpHtmlDocumentName);
        // Registers the new command, since the one registered in the constructor has been
        // replaced.
        RegisterBackButton(NavCommand);
        return base.InitializeAsync(navigationData);
    }

    public override void HandleAppPlatformEvent(PlatformEvents platformEvent)
    {
        if (platformEvent == PlatformEvents.AndroidBackButton)
        {
            // Outside modal help, the event falls through to the base handler.
            if (ShowModalHelp)
            {
                Log.Information("Help Modal not closing annonymous back button");
                // Order here: refresh the page underneath, close a popup only if it is auto-close,
                // then start closing the modal without awaiting; the return skips the base
                // handler.
                v_NavigationService.PreviousPageViewModel?.UpdateViewStateOnSheetClose();
                if (v_PopUpService.IsCurrentPopUpIsAutoClosePopUp())
                {
                    v_PopUpService.ClosePopUp();
                }
                Log.Information("PatientEnrolledHelp Closing the Help");
                v_NavigationService.CloseModalAsync();
                return;
            }
        }
        base.HandleAppPlatformEvent(platformEvent);
    }

    /// <summary>
    /// Asset root joined with the Help path that app configuration gives for the current language
    /// code.
    /// </summary>
    private string GetHelpFilePath()
    {
        string assetFilePath = GetAssetFilePath();
        string helpFilePath = GetFilePathFromAppCOnfiguration(PellaRelPathType.Help, GetLanguageCode());
        return Path.Combine(assetFilePath, helpFilePath);
    }

    /// <summary>
    /// Wrapper that gives the enrolled and modal commands one shared entry into CloseHelpAsync.
    /// </summary>
    private async Task CloseSheetCommandExecute()
    {
        await CloseHelpAsync();
    }

    private async Task CloseHelpAsync()
    {
        await v_NavigationService.CloseModalAsync();
    }
}
