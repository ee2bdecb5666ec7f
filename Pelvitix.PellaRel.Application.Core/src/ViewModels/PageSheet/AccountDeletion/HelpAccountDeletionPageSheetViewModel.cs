using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using Pelvitix.PellaRel.Application.Core.Services.PopUpService;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;

namespace Pelvitix.PellaRel.Application.Core.ViewModels.PageSheet.AccountDeletion;

/// <summary>
/// HelpAccountDeletionPageSheetViewModel represents viewmodel class for Help Account Deletion Page.
/// </summary>
public class HelpAccountDeletionPageSheetViewModel : PageSheetViewModelBase
{
    /// <summary>
    /// Gets the command for the Close button.
    /// </summary>
    public ICommand CloseButtonCommand { get; private set; }

    /// <summary>
    /// Initializes a new instance of the <see cref="HelpAccountDeletionPageSheetViewModel"/> class.
    /// </summary>
    public HelpAccountDeletionPageSheetViewModel()
    {
        CloseButtonCommand = new Command(HandleCloseButtonClickEvent);
    }

    /// <summary>
    /// CloseButtonCommandExecute.
    /// </summary>
    private async Task CloseButtonCommandExecute()
    {
        await v_NavigationService.CloseModalAsync();
    }

    /// <summary>
    /// Handles the click event for the Close button.
    /// </summary>
    private async void HandleCloseButtonClickEvent()
    {
        await CloseButtonCommandExecute();
    }
}
