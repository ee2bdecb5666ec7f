/*
 * Code-behind for a confirmation page sheet; the compiled XAML defines its content on top of
 * CustomPageSheet.
 */
using Microsoft.Maui.Controls.Xaml;

namespace Pelvitix.PellaRel.Application.Core.Views.PageSheet.Transmission;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class SendAnotherTransmissionConfirmationPageSheetView : Pelvitix.PellaRel.Application.Core.Views.Common.CustomPageSheet
{
    public SendAnotherTransmissionConfirmationPageSheetView()
    {
        // Loads the XAML-declared controls before any code can reference named elements.
        InitializeComponent();
    }
}
