using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using Pelvitix.PellaRel.Application.Core.Services.PopUpService;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;

namespace Pelvitix.PellaRel.Application.Core.ViewModels.PageSheet.AccountDeletion;

/// <summary>
/// AcknowledgeAccountDeletionPageSheetViewModel represents viewmodel class for Acknowledge Account Deletion Page.
/// </summary>
public class AcknowledgeAccountDeletionPageSheetViewModel : PageSheetViewModelBase
{
    private bool isAcknowledgeCheckBoxChecked;

    /// <summary>
    /// Gets or sets a value indicating whether IsAcknowledgeCheckBoxChecked.
    /// </summary>
    public bool IsAcknowledgeCheckBoxChecked
    {
        get
        {
            return isAcknowledgeCheckBoxChecked;
        }

        set
        {
            SetProperty(ref isAcknowledgeCheckBoxChecked, value);
        }
    }

    private ICommand acknowledgeCheckBoxCheckedCommand;

    /// <summary>
    /// Gets backbutton command.
    /// </summary>
    public ICommand BackButtonCommand => new Command(() =>
    {
        PopupButtonHandler.Invoke(PopupButtonId.No);
    });

    /// <summary>
    /// Gets helpbutton command.
    /// </summary>
    public ICommand HelpButtonCommand => new Command(() =>
    {
        HandleOnHelpButtonClickCommand();
    });

    /// <summary>
    /// Gets acknowledgecheckbox command.
    /// </summary>
    public ICommand AcknowledgeCheckBoxCheckedCommand
    {
        get
        {
            return acknowledgeCheckBoxCheckedCommand;
        }

        set
        {
            acknowledgeCheckBoxCheckedCommand = value;
        }
    }

    /// <summary>
    /// Gets acknowledge delete command.
    /// </summary>
    public ICommand AcknowledgeDeleteCommand => new Command(() =>
    {
        HandleOnAcknowledgeDeleteButtonClickCommand();
    });

    /// <summary>
    /// Initializes a new instance of the <see cref="AcknowledgeAccountDeletionPageSheetViewModel"/> class.
    /// </summary>
    public AcknowledgeAccountDeletionPageSheetViewModel()
    {
        AcknowledgeCheckBoxCheckedCommand = new Command(HandleOnAcknowledgeCheckBoxCheckedCommand);
    }
    private void HandleOnAcknowledgeCheckBoxCheckedCommand()
    {
        IsAcknowledgeCheckBoxChecked = !IsAcknowledgeCheckBoxChecked;
    }
    private void HandleOnAcknowledgeDeleteButtonClickCommand()
    {
        PopupButtonHandler.Invoke(PopupButtonId.Yes);
    }

    /// <summary>
    /// Handles the help button click command.
    /// </summary>
    private void HandleOnHelpButtonClickCommand()
    {
        v_NavigationService.NavigateToModalAsync<HelpAccountDeletionPageSheetViewModel>(null);
    }
}
