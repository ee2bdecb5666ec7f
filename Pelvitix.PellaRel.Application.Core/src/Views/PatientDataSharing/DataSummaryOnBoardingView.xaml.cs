namespace Pelvitix.PellaRel.Application.Core.Views.PatientDataSharing;

/// <summary>
/// Adds no members, so onboarding shows the data summary screen unchanged.
/// </summary>
public class DataSummaryOnBoardingView : DataSummaryView
{    /// <summary>
     /// Initializes a new instance of the DataSummaryOnBoardingView class.
     /// </summary>
    public DataSummaryOnBoardingView()
    {
    }
}
