/*
 * The page's element fields have no initializers, so each stays null until something assigns it.
 * The constructor runs InitializeComponent first, so nothing may read these fields before
 * construction ends.
 */
namespace Pelvitix.PellaRel.Application.Core.Views.SymptomMarking;

/// <summary>
/// The page's constructor and the named elements that its InitializeComponent sets.
/// </summary>
public partial class SymptomMarkSummaryView
{
    private Grid RootGrid;
    private Grid SymptomSummaryLayout;
    private Grid HomePanelStackLayout;
    private ScrollView SVSymptomSummary;
    private StackLayout SLSymptomSummary;
    private Label LABOccurred;
    private Label LABOccurredDate;
    private Label LABRecordedSymptom;
    private Label LABRecordedSymptomList;
    private Label LABActivityLevel;
    private Label LABActivityLevelResponse;
    private Label LABWhatYouWereDoing;
    private Label LABWhatYouWereDoingResponse;

    public SymptomMarkSummaryView()
    {
        InitializeComponent();
    }
}
