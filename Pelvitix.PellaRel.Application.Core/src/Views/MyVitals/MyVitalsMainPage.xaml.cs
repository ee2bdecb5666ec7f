using Pelvitix.PellaRel.Application.Core.ViewModels.MyVitals;

namespace Pelvitix.PellaRel.Application.Core.Views.MyVitals;

/// <summary>
/// My vitals: the day's vitals, and the weight, blood pressure, heart rate and symptom charts of a
/// week or a month, with the entry of a weight or a blood pressure by hand.
/// </summary>
public partial class MyVitalsMainPage : ContentPage
{
    public MyVitalsMainPage()
    {
        InitializeComponent();
    }

    private async void OnWeightTapped(object sender, EventArgs e)
    {
        await ((MyVitalsMainPageViewModel)BindingContext).OnTappedWeightCommand();
    }

    private async void OnBloodPressureTapped(object sender, EventArgs e)
    {
        await ((MyVitalsMainPageViewModel)BindingContext).OnTappedBpCommand();
    }
}
