/*
 * View model for the account-deleted sheet; its Done command calls a private handler that starts
 * closing the modal through the navigation service, without awaiting it.
 */
using System.Windows.Input;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Microsoft.Maui.Controls;
namespace Pelvitix.PellaRel.Application.Core.ViewModels.PageSheet.AccountDeletion;

public class AccountSuccessfullyDeletedPageSheetViewModel : PageSheetViewModelBase
{
    public ICommand DoneCommand => new Command(delegate ()
    {
        DoneCommandExecute();
    });

    private void DoneCommandExecute()
    {
        v_NavigationService.CloseModalAsync();
    }
}
