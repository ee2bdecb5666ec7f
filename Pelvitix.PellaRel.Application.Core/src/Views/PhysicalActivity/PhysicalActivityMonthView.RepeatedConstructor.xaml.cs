/*
 * Gives the month view a parameterless constructor that builds its XAML-declared content.
 */
using Microsoft.Maui.Controls;

namespace Pelvitix.PellaRel.Application.Core.Views.PhysicalActivity
{
    public partial class PhysicalActivityMonthView : ContentView
    {
        public PhysicalActivityMonthView()
        {
            InitializeComponent();
        }
    }
}
