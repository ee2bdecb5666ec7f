namespace Pelvitix.PellaRel.Application.Core.Services.OnBoardingGuide.OnBoardingConfig.PhysicalActivity
{
    /// <summary>
    /// The physical activity walkthrough's step that shows the activity can be viewed by day, week or month (their buttons).
    /// </summary>
    public class ViewDataByDayWeekOrMonthConfig : OnBoardingViewConfiguration
    {
    }
}
