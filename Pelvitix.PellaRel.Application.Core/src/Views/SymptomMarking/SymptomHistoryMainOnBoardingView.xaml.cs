using Pelvitix.PellaRel.Application.Core.Localization.SymptomJournal;

namespace Pelvitix.PellaRel.Application.Core.Views.SymptomMarking;

/// <summary>
/// This Code Behind class for Symptom History OnBoarding View 
/// </summary>
public partial class SymptomHistoryMainOnBoardingView : ContentPage
{
    /// <summary>
    /// Initializes a new instance of the <see cref="SymptomHistoryMainOnBoardingView" /> class.
    /// </summary>
    public SymptomHistoryMainOnBoardingView()
    {
        InitializeComponent();
        AutomationProperties.SetName(this.Info, SymptomJournalStrings.accessibilityInfoMessage);
        AutomationProperties.SetName(this.SymptomList, SymptomJournalStrings.scrollDownAccessibilityHeader);
    }
}
