/*
 * Runs the education onboarding walkthrough over the category list passed in as navigation data.
 * InitializeAsync caches that list, and each page appearance assigns it to CategoryList. The
 * walkthrough starts from OnPageNavigated on iOS, and RefreshIconLayout can also start it.
 * ShowOnBoardingView acts only while the display status is NotStarted and highlights the area that
 * the current view reports. Back navigation, the got-it action and the close action all close the
 * guide, remove pages up to the category view model and mark education onboarding completed.
 */
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Application.Core.Services.OnBoardingGuide;
using Pelvitix.PellaRel.Application.Core.Services.OnBoardingGuide.OnBoardingConfig;
using Pelvitix.PellaRel.Domain.EducationProvider.Education.Model;
using Pelvitix.PellaRel.Domain.OnboardingProvider.OnboardingProvider;
using Pelvitix.PellaRel.Application.Core.Views.Education;
using Pelvitix.PellaRel.Infrastructure.Common.Enums;
using Pelvitix.PellaRel.Infrastructure.Utilities.ApplicationContainer;
using Pelvitix.PellaRel.Infrastructure.Utilities.CrossPlatformService;

namespace Pelvitix.PellaRel.Application.Core.ViewModels.Education;

public class EducationOnBoardingViewModel : EducationCategoryViewModel
{
    private readonly IOnBoardingGuideService onBoardingGuideService;
    private List<CategoryModel> cachedCategoryList;

    public EducationOnBoardingViewModel()
    {
        RegisterBackButton(BackButtonCommand);
        onBoardingGuideService = ViewModelLocator.Resolve<IOnBoardingGuideService>();
    }

    /// <inheritdoc/>
    public override void OnPageAppearing(object sender, EventArgs e)
    {
        CategoryList = cachedCategoryList;
    }

    /// <inheritdoc/>
    internal override void OnPageNavigated()
    {
        if(ApplicationContainer.Resolve<ICrossPlatformService>().GetMobilePlatform() == MobilePlatform.iOS)
        {
            ShowOnBoardingView();
        }

        base.OnPageNavigated();
    }

    /// <inheritdoc/>
    public override void GoBack()
    {
        OnBoardingCloseCommandExecute(true);
    }

    /// <inheritdoc/>
    public override void OnBoardingCloseCommandExecute(bool isCompleted = false)
    {
        onBoardingGuideService.CloseOnBoarding(isCompleted);
        // RemoveUpToAsync is not awaited, so the onboarding status is set without waiting for
        // navigation to finish.
        NavigationService.RemoveUpToAsync<EducationCategoryViewModel>();
        ViewModelLocator.Resolve<IOnboardingStatusProvider>().SetOnboardingStatus(OnboardingWorkflow.Education, OnboardingStatus.Completed);
    }

    /// <inheritdoc/>
    public override void OnBoardingGotItCommandExecute()
    {
        OnBoardingCloseCommandExecute(true);
    }

    /// <inheritdoc/>
    public override Task InitializeAsync(object navigationData)
    {
        // A direct cast: navigation data that is not a List<CategoryModel> throws
        // InvalidCastException, and null is stored as null.
        cachedCategoryList = (List<CategoryModel>)navigationData;
        return base.InitializeAsync(navigationData);
    }

    /// <summary>
    /// On Android the walkthrough starts once the page has its size.
    /// </summary>
    internal void RefreshIconLayout()
    {
        ShowOnBoardingView();
    }

    internal void ShowOnBoardingView()
    {
        // The NotStarted check keeps the walkthrough from starting twice when both OnPageNavigated
        // and RefreshIconLayout reach here; setting InProgress below closes that gate.
        if(v_OnBoardingDisplayStatus == Services.Common.OnBoardingDisplayStatus.NotStarted)
        {
            // Assumes the current page is an EducationOnBoardingView; any other page type makes
            // this cast throw.
            var navigationPage = (EducationOnBoardingView)NavigationService.GetCurrentPage();
            OnBoardingViewConfiguration onBoardingViewConfiguration = new EducationalCategoriesConfig
            {
                HighlightedViewBound = navigationPage.GetEducationCategoryDrawableArea()
            };

            onBoardingGuideService.ShowOnBoarding(onBoardingViewConfiguration);
            OnboardingPageStatus = Services.Common.OnBoardingPageStatus.Page1;
            v_OnBoardingDisplayStatus = Services.Common.OnBoardingDisplayStatus.InProgress;
        }
    }
}
