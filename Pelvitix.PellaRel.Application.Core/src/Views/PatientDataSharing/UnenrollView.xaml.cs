namespace Pelvitix.PellaRel.Application.Core.Views.PatientDataSharing;

/// <summary>
/// The page sheet that tells the patient their data is no longer shared (UnenrollViewModel).
/// </summary>
public partial class UnenrollView : Pelvitix.PellaRel.Application.Core.Views.Common.CustomPageSheet
{
    public UnenrollView()
    {
        InitializeComponent();
    }
}
