/*
 * Pairs a MAUI resource dictionary with its XAML, which fills it when it is constructed.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

namespace Pelvitix.PellaRel.Application.Core
{
    public partial class ArabicLanguageStyles : ResourceDictionary
    {
        public ArabicLanguageStyles()
        {
            // Without this call the dictionary stays empty.
            InitializeComponent();
        }
    }
}
