/*
 * A MAUI content view that loads its XAML layout and carries a bindable focus-color state, which
 * starts as unfocused and flows one way from a bound source.
 */
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;

namespace Pelvitix.PellaRel.Application.Core.Controls;

public partial class BorderControl : ContentView
{
    /// <summary>
    /// Reads and writes go through the bindable property, so bindings and direct sets share one
    /// stored value.
    /// </summary>
    public BorderFocusColor IsControlFocused
    {
        get { return (BorderFocusColor)GetValue(IsControlFocusedProperty); }
        set { SetValue(IsControlFocusedProperty, value); }
    }

    public static readonly BindableProperty IsControlFocusedProperty =
        BindableProperty.Create(nameof(IsControlFocused), typeof(BorderFocusColor), typeof(BorderControl), BorderFocusColor.UnFocused, BindingMode.OneWay);

    public BorderControl()
    {
        InitializeComponent();
    }
}
