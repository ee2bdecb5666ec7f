/*
 * Code-behind for a .NET MAUI content view whose layout comes from XAML.
 */
using Microsoft.Maui.Controls;

namespace Pelvitix.PellaRel.Application.Core.Views.MyVitals;

/// <summary>
/// DayView.xaml.cs
/// </summary>
public partial class DayView : ContentView
{
    public DayView()
    {
        // Builds the children declared in XAML; without this call the view shows nothing.
        InitializeComponent();
    }
}
