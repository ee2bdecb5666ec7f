/*
 * Routes the Android hardware back press on this page sheet to its view model's back command
 * instead of default navigation.
 */
using Pelvitix.PellaRel.Application.Core.ViewModels.PageSheet.AccountDeletion;
using Pelvitix.PellaRel.Application.Core.Views.Common;

namespace Pelvitix.PellaRel.Application.Core.Views.PageSheet.AccountDeletion
{
    public partial class AcknowledgeAccountDeletionPageSheetView : CustomPageSheet
    {
        public AcknowledgeAccountDeletionPageSheetView()
        {
            InitializeComponent();
        }
        /// <summary>
        /// To handle hardware back button functionality on Android.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            // The command runs only when the binding context is this view model and the command
            // can execute.
            if (BindingContext is AcknowledgeAccountDeletionPageSheetViewModel viewModel && viewModel.BackButtonCommand.CanExecute(null))
            {
                viewModel.BackButtonCommand.Execute(null);
            }
            // Returning true marks the press as handled, so default back navigation never runs,
            // even when the command was skipped.
            return true;
        }
    }
}
