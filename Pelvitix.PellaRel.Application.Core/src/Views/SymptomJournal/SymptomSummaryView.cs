using Microsoft.Maui.Controls;

namespace Pelvitix.PellaRel.Application.Core.Views.SymptomJournal
{
    /// <summary>
    /// The summary of one journal entry; its layout is built by InitializeComponent.
    /// </summary>
    public partial class SymptomSummaryView
    {
        private Grid RootGrid;
        private Grid SymptomSummaryLayout;
        private Grid HomeLayout;
        private ScrollView PageScroll;
        private Label SelectedSymptomList;

        public SymptomSummaryView()
        {
            InitializeComponent();
        }
    }
}
