/*
 * Code-behind for a MAUI content page whose layout comes from XAML compiled at build time.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

namespace Pelvitix.PellaRel.Application.Core.Views.PatientDataSharing
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DataSummaryView : ContentPage
    {
        public DataSummaryView()
        {
            // Builds the XAML layout, which any constructor code added below depends on.
            InitializeComponent();
        }
    }
    
}
