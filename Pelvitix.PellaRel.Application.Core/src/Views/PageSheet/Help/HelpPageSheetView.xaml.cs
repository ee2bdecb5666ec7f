using Pelvitix.PellaRel.Application.Core.Views.Common;

namespace Pelvitix.PellaRel.Application.Core.Views.PageSheet.Help
{
    /// <summary>
    /// The help page shown as a sheet over a popup or a page sheet.
    /// </summary>
    public partial class HelpPageSheetView : HelpPageSheet
    {
        public HelpPageSheetView()
        {
            InitializeComponent();
        }
    }
}
