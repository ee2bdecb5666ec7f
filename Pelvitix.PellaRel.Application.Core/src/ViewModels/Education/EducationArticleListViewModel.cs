/*
 * Holds one category passed in as navigation data and turns a tapped article into navigation to
 * the detail screen, handing over the article itself.
 */
using System.Windows.Input;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Domain.EducationProvider.Education.Model;

namespace Pelvitix.PellaRel.Application.Core.ViewModels.Education;

/// <summary>
/// The articles of one education category; an article opens in the education detail screen.
/// </summary>
public class EducationArticleListViewModel : ViewModelBase
{
    private CategoryModel category;
    private ArticleModel selectedArticle;

    public CategoryModel Category
    {
        get => category;
        private set => SetProperty(ref category, value);
    }

    public ArticleModel SelectedArticle
    {
        get => selectedArticle;
        set => SetProperty(ref selectedArticle, value);
    }

    public ICommand ArticleSelectedCommand => new Command(async () =>
    {
        if (SelectedArticle != null)
        {
            var article = SelectedArticle;
            // Clearing the selection before navigating means the list comes back with nothing
            // selected, so the same article can be chosen again.
            SelectedArticle = null;
            await v_NavigationService.NavigateToAsync<EducationDetailViewModel>(article);
        }
    });

    /// <inheritdoc/>
    public override Task InitializeAsync(object navigationData)
    {
        // The as cast leaves Category null, rather than throwing, when the navigation data is not
        // a CategoryModel.
        Category = navigationData as CategoryModel;
        return base.InitializeAsync(navigationData);
    }
}
