using Pelvitix.PellaRel.Application.Core.Views.Common;

namespace Pelvitix.PellaRel.Application.Core.Views.PageSheet.AccountDeletion
{
    /// <summary>
    /// The sheet that tells the patient the account is deleted.
    /// </summary>
    public partial class AccountSuccessfullyDeletedPageSheetView : CustomPageSheet
    {
        public AccountSuccessfullyDeletedPageSheetView()
        {
            InitializeComponent();
        }
    }
}
