/*
 * MAUI page whose constructor only builds its XAML-declared layout.
 */
using Pelvitix.PellaRel.Application.Core.ViewModels.PatientDataSharing;
using Microsoft.Maui.Controls;

namespace Pelvitix.PellaRel.Application.Core.Views.PatientDataSharing
{
    public partial class HeartRatePDSView : ContentPage
    {
        public HeartRatePDSView()
        {
            // Named controls stay null until this runs.
            InitializeComponent();
        }
    }
}
