/*
 * Code-behind for a MAUI content view whose constructor only loads its XAML-declared layout.
 */
using Pelvitix.PellaRel.Application.Core.Controls;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Shapes;

namespace Pelvitix.PellaRel.Application.Core.Views.PhysicalActivity 
{
    public partial class PhysicalActivityWeekView : ContentView
    {
        public PhysicalActivityWeekView()
		{
			// Builds the XAML-defined elements; any named elements stay null until this call
			// returns.
			InitializeComponent();
	    }
    }
}
