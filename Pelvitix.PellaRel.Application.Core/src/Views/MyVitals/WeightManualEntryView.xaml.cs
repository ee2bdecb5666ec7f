/*
 * A MAUI content page whose constructor only loads the layout from the XAML file named in its
 * attribute.
 */
namespace Pelvitix.PellaRel.Application.Core.Views.MyVitals
{
    using Microsoft.Maui.Controls;
    using Microsoft.Maui.Controls.Xaml;

    [XamlFilePath("Views\\MyVitals\\WeightManualEntryView.xaml")]
    public partial class WeightManualEntryView : ContentPage
    {
        public WeightManualEntryView()
        {
            // Builds the page's controls from its XAML markup when the page is constructed.
            InitializeComponent();
        }
    }
}
