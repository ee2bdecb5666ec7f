/*
 * Backs a XAML resource dictionary whose entries are defined in its paired markup.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

namespace Pelvitix.PellaRel.Application.Core.Views.Education
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EducationResources : ResourceDictionary
    {
        public EducationResources()
        {
            // Loads the markup entries; without this call the dictionary stays empty.
            InitializeComponent();
        }
    }
}
