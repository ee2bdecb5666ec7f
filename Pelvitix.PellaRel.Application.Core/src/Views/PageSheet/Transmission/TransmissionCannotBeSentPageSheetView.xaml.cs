/*
 * Code-behind for a CustomPageSheet page whose constructor only builds its layout from the paired
 * XAML.
 */
using Pelvitix.PellaRel.Application.Core.Views.Common;
using Microsoft.Maui.Controls;
using CommonModalView = Pelvitix.PellaRel.Application.Core.Controls.CommonModalView;

namespace Pelvitix.PellaRel.Application.Core.Views.PageSheet.Transmission;

public partial class TransmissionCannotBeSentPageSheetView : CustomPageSheet
{
    public TransmissionCannotBeSentPageSheetView()
    {
        // Must run before anything touches elements named in the XAML, because they are created
        // here.
        InitializeComponent();
    }
}
