/*
 * Builds a MAUI resource dictionary whose constructor loads its entries from the paired XAML.
 */
namespace Pelvitix.PellaRel.Application.Core
{
    public partial class JapaneseLanguageStyles : Microsoft.Maui.Controls.ResourceDictionary
    {
        public JapaneseLanguageStyles()
        {
            InitializeComponent();
        }
    }
}
