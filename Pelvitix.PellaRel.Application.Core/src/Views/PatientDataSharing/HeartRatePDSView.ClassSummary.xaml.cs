using Pelvitix.PellaRel.Application.Core.ViewModels.PatientDataSharing;

namespace Pelvitix.PellaRel.Application.Core.Views.PatientDataSharing;

/// <summary>
/// view class HeartRatePDSView
/// </summary>
public partial class HeartRatePDSView : ContentPage
{
}
