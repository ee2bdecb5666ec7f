/*
 * Adds two bindable properties to SymptomSummaryView, a command and a text for its primary button.
 * Both start null and bind two-way by default, and the CLR properties only wrap GetValue and
 * SetValue.
 */
namespace Pelvitix.PellaRel.Application.Core.Views.SymptomJournal;

/// <summary>
/// SymptomSummaryView
/// </summary>
public partial class SymptomSummaryView : ContentPage
{
    /// <summary>
    /// PrimaryButtonCommandProperty
    /// </summary>
    public static readonly BindableProperty PrimaryButtonCommandProperty = BindableProperty.Create(
        nameof(PrimaryButtonCommand),
        typeof(Command),
        typeof(SymptomSummaryView),
        null,
        BindingMode.TwoWay);

    /// <summary>
    /// PrimaryButtonTextProperty
    /// </summary>
    public static readonly BindableProperty PrimaryButtonTextProperty = BindableProperty.Create(nameof(PrimaryButtonText), typeof(string), typeof(SymptomSummaryView), null, BindingMode.TwoWay);

    /// <summary>
    /// Created with typeof(Command), so only Command instances fit this property, not other
    /// ICommand types.
    /// </summary>
    public Command PrimaryButtonCommand
    {
        get => (Command)GetValue(PrimaryButtonCommandProperty);
        set => SetValue(PrimaryButtonCommandProperty, value);
    }

    public string PrimaryButtonText
    {
        get => (string)GetValue(PrimaryButtonTextProperty);
        set => SetValue(PrimaryButtonTextProperty, value);
    }
}
