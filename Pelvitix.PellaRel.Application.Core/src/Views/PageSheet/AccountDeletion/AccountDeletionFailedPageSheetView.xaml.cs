/*
 * Partial view class whose only behavior here is to build its markup-defined content when it is
 * constructed.
 */
using Pelvitix.PellaRel.Application.Core.ViewModels.PageSheet;
using Pelvitix.PellaRel.Application.Core.Views.Common;
using Pelvitix.PellaRel.Infrastructure.Utilities.CSharp;

namespace Pelvitix.PellaRel.Application.Core.Views.PageSheet.AccountDeletion
{
    public partial class AccountDeletionFailedPageSheetView
    {
        public AccountDeletionFailedPageSheetView()
        {
            // This creates the elements declared in markup, so any code that uses named elements
            // must come after this call.
            InitializeComponent();
        }
    }
}
