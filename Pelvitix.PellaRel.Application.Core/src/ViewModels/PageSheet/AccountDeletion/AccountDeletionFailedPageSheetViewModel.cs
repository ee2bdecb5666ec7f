/*
 * View model for the account-deletion-failed sheet; its OK command starts closing the modal
 * through the shared navigation service without awaiting it.
 */
using System.Windows.Input;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Microsoft.Maui.Controls;
namespace Pelvitix.PellaRel.Application.Core.ViewModels.PageSheet.AccountDeletion;

public class AccountDeletionFailedPageSheetViewModel : PageSheetViewModelBase
{
    public ICommand OkCommand => new Command(OkCommandExecute);

    private void OkCommandExecute()
    {
        v_NavigationService.CloseModalAsync();
    }
}
