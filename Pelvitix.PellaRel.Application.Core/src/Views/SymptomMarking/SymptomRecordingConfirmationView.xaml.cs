/*
 * Code-behind of the symptom recording confirmation page; it only builds the page.
 */
namespace Pelvitix.PellaRel.Application.Core.Views.SymptomMarking;

public partial class SymptomRecordingConfirmationView : ContentPage
{
    public SymptomRecordingConfirmationView()
    {
        InitializeComponent();
    }
}
