/*
 * Loads the categories in the background each time the page appears with no list and no load
 * running. The load fetches content for the UI language and narrows it through the helper's
 * region, device type and installation type filters, in that order. It then groups what is left
 * into categories. The result is applied on the main thread. That is either the category list,
 * plus the walkthrough when its onboarding has not started, or the unavailable popup with an error
 * code naming the stage at which the content ran out.
 */
using System.Globalization;
using System.Windows.Input;
using Pelvitix.PellaRel.Application.Core.Services.Common;
using Pelvitix.PellaRel.Application.Core.Services.PopUpService;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Domain.EducationProvider.Education;
using Pelvitix.PellaRel.Domain.EducationProvider.Education.Interfaces;
using Pelvitix.PellaRel.Domain.EducationProvider.Education.Model;
using Pelvitix.PellaRel.Domain.OnboardingProvider.OnboardingProvider;
using Serilog;

namespace Pelvitix.PellaRel.Application.Core.ViewModels.Education;

/// <summary>
/// The education categories: the content the server gives for the app's language, kept for the
/// phone's country, the patient's device and the install type, and grouped into categories with
/// their articles. Content that cannot be had shows the content-unavailable popup; the first visit
/// shows the walkthrough.
/// </summary>
public class EducationCategoryViewModel : ViewModelBase
{
    private List<CategoryModel> categoryList;
    private CategoryModel selectedCategory;

    protected static ILogger Logger => Serilog.Log.Logger.ForContext("SourceContext", "EducationCategoryViewModel", false);

    public List<CategoryModel> CategoryList
    {
        get => categoryList;
        set => SetProperty(ref categoryList, value);
    }

    public CategoryModel SelectedCategory
    {
        get => selectedCategory;
        set => SetProperty(ref selectedCategory, value);
    }

    public ICommand BackCommand => BackButtonCommand;

    public ICommand CategorySelectedCommand => new Command(async () =>
    {
        if (SelectedCategory != null)
        {
            var category = SelectedCategory;
            SelectedCategory = null;
            await v_NavigationService.NavigateToAsync<EducationArticleListViewModel>(category);
        }
    });

    /// <inheritdoc/>
    public override void OnPageAppearing(object sender, EventArgs e)
    {
        // A failed load leaves CategoryList null, so the next appearance tries again, while IsBusy
        // stops a second load from starting while one is running.
        if (CategoryList == null && !IsBusy)
        {
            // Not awaited, so OnPageAppearing returns at once and the load finishes on its own.
            _ = LoadCategoriesAsync();
        }
    }

    private async Task LoadCategoriesAsync()
    {
        IsBusy = true;
        var educationHelper = ViewModelLocator.Resolve<IEducationHelper>();
        var content = await educationHelper.GetEducationResponseList(CultureInfo.CurrentUICulture.TwoLetterISOLanguageName);
        List<CategoryModel> categories = null;
        // Error code trace: no content at all keeps NoUnfilteredEducationContent, and content the
        // filters empty gives NoFilteredEducationContent. Filtered content that yields no
        // categories gives NoArticlesToShow. The code is used only when no categories come out.
        ErrorCodes errorCode = ErrorCodes.NoUnfilteredEducationContent;
        if (content?.Count > 0)
        {
            var cartridge = v_PellaRelUser.CheckAndNotifyIfUserHasAnySavedCartridge();
            content = educationHelper.FilterByRegion(content, RegionInfo.CurrentRegion.TwoLetterISORegionName);
            // With no saved cartridge, the default value of the device type is passed to the
            // filter.
            content = educationHelper.FilterByDeviceType(content, cartridge?.DeviceType ?? default);
            content = educationHelper.FilterByInstallationType(content, new List<string> { EducationConstants.Tags.InstallationType.BYOD });
            categories = educationHelper.GetEducationCategories(content);
            errorCode = content.Count == 0 ? ErrorCodes.NoFilteredEducationContent : ErrorCodes.NoArticlesToShow;
        }

        v_CrossPlatformService.InvokeOnMainThread(() =>
        {
            IsBusy = false;
            if (categories == null || categories.Count == 0)
            {
                Logger.Information("No education content to show: {ErrorCode}", errorCode);
                v_PopUpService.GeneratePopUp(PopUpNames.EducationContentUnavailable, errorCode: new ErrorCodeContainer(errorCode));
                return;
            }

            CategoryList = categories;
            if (ViewModelLocator.Resolve<IOnboardingStatusProvider>().GetOnboardingStatus(OnboardingWorkflow.Education) == OnboardingStatus.NotStarted)
            {
                // The walkthrough receives the same categories as its navigation data.
                v_NavigationService.NavigateToAsync<EducationOnBoardingViewModel>(categories);
            }
        });
    }
}
