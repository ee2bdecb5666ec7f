namespace Pelvitix.PellaRel.Application.Core.Views.Education;

/// <summary>
/// The articles of an education category.
/// </summary>
public partial class EducationArticleListView : ContentPage
{
    public EducationArticleListView()
    {
        InitializeComponent();
    }
}
