using Pelvitix.PellaRel.Application.Core.Controls;
using Pelvitix.PellaRel.Application.Core.Views.Common;
using Microsoft.Maui.Controls;
using iOSModalPresentationStyle = Microsoft.Maui.Controls.PlatformConfiguration.iOSSpecific.UIModalPresentationStyle;
using iOSPage = Microsoft.Maui.Controls.PlatformConfiguration.iOSSpecific.Page;

namespace Pelvitix.PellaRel.Application.Core.Views.PageSheet.Transmission;

public partial class TransmissionNotSentPageSheetView : CustomPageSheet
{
    /// <summary>
    /// The sheet as the navigation service makes it, with no view model handed in.
    /// </summary>
    public TransmissionNotSentPageSheetView()
        : this(null)
    {
    }

    public TransmissionNotSentPageSheetView(object viewModel)
    {
        InitializeComponent();
    }
}
