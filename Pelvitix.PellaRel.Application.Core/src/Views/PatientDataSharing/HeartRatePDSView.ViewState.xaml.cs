/*
 * Declares a private view-state type nested in the heart-rate page, with an empty parameterless
 * constructor.
 */
namespace Pelvitix.PellaRel.Application.Core.Views.PatientDataSharing;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class HeartRatePDSView : ContentPage
{
    private sealed partial class ViewState
    {
        public ViewState()
        {
        }
    }
}
