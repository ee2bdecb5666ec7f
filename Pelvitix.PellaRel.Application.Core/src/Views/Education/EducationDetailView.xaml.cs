namespace Pelvitix.PellaRel.Application.Core.Views.Education;

/// <summary>
/// An education article, shown in the app's web view.
/// </summary>
public partial class EducationDetailView : ContentPage
{
    public EducationDetailView()
    {
        InitializeComponent();
    }
}
