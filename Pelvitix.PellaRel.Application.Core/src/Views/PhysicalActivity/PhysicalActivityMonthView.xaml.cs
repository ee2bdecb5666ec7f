/*
 * MAUI content view whose whole layout comes from its companion XAML markup.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

namespace Pelvitix.PellaRel.Application.Core.Views.PhysicalActivity
{
    public partial class PhysicalActivityMonthView : ContentView
    {
        /// <summary>
        /// InitializeComponent builds the XAML visual tree; without it the view shows nothing.
        /// </summary>
        public PhysicalActivityMonthView() => InitializeComponent();
    }
}
