/*
 * Tooltip content that shows an average heart-rate value with a unit label: setting AverageValue
 * raises OnPropertyChanged, which writes the value and the localized unit into the labels, or a
 * placeholder and blank unit when the value is null or empty.
 */
using System.Runtime.CompilerServices;

namespace Pelvitix.PellaRel.Application.Core.Controls.LinearGraphControl;
public partial class HeartRateGraphToolTipsDataView : ContentView
{
    /// <summary>
    /// Defaults to an empty string, so a fresh tooltip shows the placeholder state.
    /// </summary>
    public static readonly BindableProperty AverageValueProperty = BindableProperty.Create(
        nameof(AverageValue),
        typeof(string),
        typeof(HeartRateGraphToolTipsDataView),
        string.Empty,
        BindingMode.TwoWay);

    public HeartRateGraphToolTipsDataView()
    {
        InitializeComponent();
        // The view is its own binding context, so its XAML bindings resolve against its own
        // properties.
        BindingContext = this;
    }

    public string AverageValue
    {
        get => (string)GetValue(AverageValueProperty);
        set => SetValue(AverageValueProperty, value);
    }

    /// <summary>
    /// Method which is called automatically when application faces the property changes. This has been overriden to set the information 
    /// on the tooltip view.  
    /// </summary>
    protected override void OnPropertyChanged([CallerMemberName] string? propertyName = null)
    {
        base.OnPropertyChanged(propertyName);
        // Changes to other properties go only to the base handler.
        if (propertyName == AverageValueProperty.PropertyName)
        {
            if (!string.IsNullOrEmpty(AverageValue))
            {
                AverageLabel.Text = AverageValue;
                BpmUnit.Text = Localization.TranslateExtensionForViewModel.Localize("heart_rate_tooltip_bpm_text");
            }
            else
            {
                // A null or empty value shows a dash placeholder and hides the unit.
                AverageLabel.Text = "--";
                BpmUnit.Text = string.Empty;
            }
        }
    }
}
