/*
 * Code-behind for a confirmation page sheet whose layout lives in its compiled XAML and inherits
 * CustomPageSheet behaviour.
 */
using Microsoft.Maui.Controls.Xaml;

namespace Pelvitix.PellaRel.Application.Core.Views.PageSheet.Transmission;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class ConsultYourClinicConfirmationPageSheetView : Pelvitix.PellaRel.Application.Core.Views.Common.CustomPageSheet
{
    public ConsultYourClinicConfirmationPageSheetView()
    {
        // Builds the XAML-declared controls; named elements are null until this call runs.
        InitializeComponent();
    }
}
