namespace Pelvitix.PellaRel.Application.Core.Views.PatientDataSharing;

public partial class HeartRatePDSView : ContentPage
{
    private sealed partial class sd
    {
    }
}
