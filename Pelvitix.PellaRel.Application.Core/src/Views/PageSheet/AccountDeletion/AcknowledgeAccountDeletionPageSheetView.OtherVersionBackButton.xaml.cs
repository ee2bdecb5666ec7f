using Pelvitix.PellaRel.Application.Core.ViewModels.PageSheet.AccountDeletion;
using Pelvitix.PellaRel.Application.Core.Views.Common;

namespace Pelvitix.PellaRel.Application.Core.Views.PageSheet.AccountDeletion
{
    public partial class AcknowledgeAccountDeletionPageSheetView : CustomPageSheet
    {
        /// <summary>
        /// Always returns true, so the system never closes the sheet itself.
        /// </summary>
        protected override bool OnBackButtonPressed(int controlId)
        {
            // With a null BindingContext the conditional access yields null, which does not match
            // true, so nothing executes.
            if (((AcknowledgeAccountDeletionPageSheetViewModel)BindingContext)?.BackButtonCommand.CanExecute(null) is true)
            {
                ((AcknowledgeAccountDeletionPageSheetViewModel)BindingContext).BackButtonCommand.Execute(null);
            }
            return true;
        }
    }
}
