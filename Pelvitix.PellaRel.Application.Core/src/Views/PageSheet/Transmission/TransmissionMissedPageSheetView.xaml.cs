/*
 * Code-behind for a CustomPageSheet page that builds its XAML layout and hides the navigation
 * bar's back button.
 */
using Pelvitix.PellaRel.Application.Core.Views.Common;
using Microsoft.Maui.Controls;

namespace Pelvitix.PellaRel.Application.Core.Views.PageSheet.Transmission;

public partial class TransmissionMissedPageSheetView : CustomPageSheet
{
    public TransmissionMissedPageSheetView()
    {
        InitializeComponent();
        // This only takes effect when the page sits inside a NavigationPage, and it does not block
        // the system back gesture.
        NavigationPage.SetHasBackButton(this, false);
    }
}
