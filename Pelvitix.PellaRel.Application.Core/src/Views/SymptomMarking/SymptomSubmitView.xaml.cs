/*
 * Code-behind of the symptom submit page; it only builds the page.
 */
namespace Pelvitix.PellaRel.Application.Core.Views.SymptomMarking;

public partial class SymptomSubmitView : ContentPage
{
    public SymptomSubmitView()
    {
        InitializeComponent();
    }
}
