namespace Pelvitix.PellaRel.Application.Core.Views.PhysicalActivity;

/// <summary>
/// Physical activity: the patient's active time of the last day, week or month, from the server.
/// </summary>
public partial class PhysicalActivityMainPage : ContentPage
{
    public PhysicalActivityMainPage()
    {
        InitializeComponent();
    }
}
