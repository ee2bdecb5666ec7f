using Microsoft.Maui.Controls;

namespace Pelvitix.PellaRel.Application.Core.Views.PatientDataSharing
{
    /// <summary>
    /// Provides UI abilities to the Active Movements PDS View.
    /// </summary>
    public partial class ActiveMovementPdsView : ContentPage
    {
        public ActiveMovementPdsView()
        {
            // Builds the controls from the XAML markup before the page is used.
            InitializeComponent();
        }
    }
}
