using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

namespace Pelvitix.PellaRel.Application.Core.Views.PhysicalActivity
{
    [XamlFilePath("Views\\PhysicalActivity\\PhysicalActivityWeekView.xaml")]
    public partial class PhysicalActivityWeekView : ContentView
    {
    }
}
