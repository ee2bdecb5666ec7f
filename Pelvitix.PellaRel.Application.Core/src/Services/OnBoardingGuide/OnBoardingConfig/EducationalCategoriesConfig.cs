namespace Pelvitix.PellaRel.Application.Core.Services.OnBoardingGuide.OnBoardingConfig
{
    /// <summary>
    /// The step of the education walkthrough that shows the categories.
    /// </summary>
    public class EducationalCategoriesConfig : OnBoardingViewConfiguration
    {
    }
}
