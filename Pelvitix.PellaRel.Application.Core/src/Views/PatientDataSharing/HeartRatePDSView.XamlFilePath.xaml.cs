using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

namespace Pelvitix.PellaRel.Application.Core.Views.PatientDataSharing
{
    [XamlFilePath("Views\\PatientDataSharing\\HeartRatePDSView.xaml")]
    public partial class HeartRatePDSView : ContentPage
    {
    }
}
