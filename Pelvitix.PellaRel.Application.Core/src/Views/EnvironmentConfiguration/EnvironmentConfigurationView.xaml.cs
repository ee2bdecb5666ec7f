/*
 * A MAUI page whose only code loads its XAML-declared layout.
 */
using Microsoft.Maui.Controls;

namespace Pelvitix.PellaRel.Application.Core.Views.EnvironmentConfiguration
{
    public partial class EnvironmentConfigurationView : ContentPage
    {
        public EnvironmentConfigurationView()
        {
            // Builds the controls declared in XAML; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
