/*
 * Registers bindable properties for a primary and a secondary button, a Command and a text string
 * for each, all null by default and binding two-way, so bound sources can supply or read back the
 * button actions and labels.
 */
using Microsoft.Maui.Controls;

namespace Pelvitix.PellaRel.Application.Core.Views.SymptomJournal;

public partial class AddSymptomDetailView : ContentPage
{
    /// <summary>
    /// The property holds no command until a binding or setter assigns one.
    /// </summary>
    public static readonly BindableProperty PrimaryButtonCommandProperty = BindableProperty.Create(nameof(PrimaryButtonCommand), typeof(Command), typeof(SelectSymptomsView), defaultValue: null, defaultBindingMode: BindingMode.TwoWay);

    public static readonly BindableProperty SecondaryButtonCommandProperty = BindableProperty.Create(nameof(SecondaryButtonCommand), typeof(Command), typeof(SelectSymptomsView), defaultValue: null, defaultBindingMode: BindingMode.TwoWay);

    /// <summary>
    /// Two-way mode sends text changes made on this side back to the bound source.
    /// </summary>
    public static readonly BindableProperty PrimaryButtonTextProperty = BindableProperty.Create(nameof(PrimaryButtonText), typeof(string), typeof(SelectSymptomsView), defaultValue: null, defaultBindingMode: BindingMode.TwoWay);
    public static readonly BindableProperty SecondaryButtonTextProperty = BindableProperty.Create(nameof(SecondaryButtonText), typeof(string), typeof(SelectSymptomsView), defaultValue: null, defaultBindingMode: BindingMode.TwoWay);
}
