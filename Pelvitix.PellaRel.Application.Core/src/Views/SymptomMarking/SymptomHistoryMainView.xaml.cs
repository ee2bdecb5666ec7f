/*
 * Code-behind of the symptom history page; its constructor only builds the page.
 */
namespace Pelvitix.PellaRel.Application.Core.Views.SymptomMarking;

public partial class SymptomHistoryMainView : ContentPage
{
    public SymptomHistoryMainView()
    {
        InitializeComponent();
    }
}
