using Pelvitix.PellaRel.Application.Core.Views.Common;

namespace Pelvitix.PellaRel.Application.Core.Views.PageSheet.Transmission;

/// <summary>
/// Represents a custom page sheet view for stay closer to transmitter screen.
/// </summary>
public partial class StayCloseToTransmissionScreenPageSheetView : CustomPageSheet
{
    /// <summary>
    /// Initializes a new instance of the <see cref="StayCloseToTransmissionScreenPageSheetView"/> class.
    /// </summary>
    public StayCloseToTransmissionScreenPageSheetView()
    {
        InitializeComponent();
    }
}
