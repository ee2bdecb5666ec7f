using Pelvitix.PellaRel.Application.Core.Views.Common;

namespace Pelvitix.PellaRel.Application.Core.Views.PageSheet.AccountDeletion
{
    /// <summary>
    /// The help of the account deletion.
    /// </summary>
    public partial class HelpAccountDeletionPageSheetView : CustomPageSheet
    {
        public HelpAccountDeletionPageSheetView()
        {
            InitializeComponent();
        }
    }
}
