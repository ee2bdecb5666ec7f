namespace Pelvitix.PellaRel.Application.Core.Views.MyVitals;

/// <summary>
/// Vitals settings: the weight unit, and the weight gains per day and per week that count as
/// significantly high.
/// </summary>
public partial class VitalsSettingsView : ContentPage
{
    public VitalsSettingsView()
    {
        InitializeComponent();
    }
}
