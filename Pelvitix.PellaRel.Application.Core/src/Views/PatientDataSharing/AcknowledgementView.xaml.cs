namespace Pelvitix.PellaRel.Application.Core.Views.PatientDataSharing;

/// <summary>
/// The page sheet on which the patient acknowledges the sharing of their data (AcknowledgementViewModel).
/// </summary>
public partial class AcknowledgementView : Pelvitix.PellaRel.Application.Core.Views.Common.CustomPageSheet
{
    public AcknowledgementView()
    {
        InitializeComponent();
    }
}
