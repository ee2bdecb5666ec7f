/*
 * Code-behind for a confirmation page sheet; its compiled XAML supplies all content, while
 * CustomPageSheet supplies shared sheet behaviour.
 */
using Microsoft.Maui.Controls.Xaml;

namespace Pelvitix.PellaRel.Application.Core.Views.PageSheet.Transmission;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class DoesYourClinicKnowConfirmationPageSheetView : Pelvitix.PellaRel.Application.Core.Views.Common.CustomPageSheet
{
    public DoesYourClinicKnowConfirmationPageSheetView()
    {
        // Must run first in the constructor so XAML-declared controls exist.
        InitializeComponent();
    }
}
