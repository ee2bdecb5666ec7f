/*
 * Shows one education article by exposing its content path as a bindable URL, with popups around
 * loading and failure. InitializeAsync takes the path from an ArticleModel, stores it and
 * publishes it. The first page appearance opens a waiting popup, which DismissProgressBar closes.
 * GenerateEducationContentUnavailablePopUp clears the URL and resets the first-appearance flag, so
 * a later network change with a connection closes that popup and republishes the stored path.
 * Popup calls are queued onto the main thread.
 */
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Application.Core.Services;
using Pelvitix.PellaRel.Application.Core.Services.Common;
using Pelvitix.PellaRel.Application.Core.Services.PopUpService;
using Pelvitix.PellaRel.Infrastructure.Platform.PlatformServices;
using Pelvitix.PellaRel.Domain.EducationProvider.Education.Model;
using Serilog;

namespace Pelvitix.PellaRel.Application.Core.ViewModels.Education;

public class EducationDetailViewModel : ViewModelBase
{
    private string urlSource;
    private string automationIdSource;
    /// <summary>
    /// False until the page first appears, and set back to false by the content-unavailable path.
    /// While it is false, an appearance shows the waiting popup and a network change can retry the
    /// load.
    /// </summary>
    private bool wasPageAppearedBefore;
    /// <summary>
    /// Holds the article path apart from EducationDetailUrl, which is cleared on failure, so
    /// HandlePlatformEvent can restore it.
    /// </summary>
    private string contentUrl;

    protected static ILogger Logger => Serilog.Log.Logger.ForContext("SourceContext", "EducationDetailViewModel", false);

    public string EducationDetailUrl
    {
        get => urlSource;
        set { SetProperty(ref urlSource, value); }
    }

    public string EducationDetailAutomationId
    {
        get => automationIdSource;
        set
        {
            SetProperty(ref automationIdSource, value);
        }
    }

    /// <inheritdoc/>
    public override Task InitializeAsync(object navigationData)
    {
        // Cleared first so that navigation data that is not an article leaves no URL behind from
        // an earlier article.
        EducationDetailUrl = string.Empty;

        if (navigationData is ArticleModel educationArticleRelatedData)
        {
            contentUrl = educationArticleRelatedData.ContentPath;
            EducationDetailUrl = educationArticleRelatedData.ContentPath;
            EducationDetailAutomationId = "djyEducationDetails" + educationArticleRelatedData.Description;
            Logger.Information("Navigation data received for leaf node content Url : {contentUrl}", EducationDetailUrl);
        }
        else
        {
            Logger.Information("No Navigation data found");
        }

        return base.InitializeAsync(navigationData);
    }

    public void GenerateEducationContentUnavailablePopUp(ErrorCodeContainer errorCode)
    {
        void Runnable()
        {
            PopUpService.GeneratePopUp(PopUpNames.EducationContentUnavailable, errorCode: errorCode);
        }

        IsBusy = false;
        // Resetting the flag makes the next appearance show the waiting popup again and lets a
        // network change restore contentUrl.
        wasPageAppearedBefore = false;
        EducationDetailUrl = string.Empty;

        CrossPlatformService.InvokeOnMainThread(Runnable);
    }

    public void DismissProgressBar()
    {
        void Runnable()
        {
            PopUpService.ClosePopUp(PopUpNames.SignInWaitingPopUp);
        }

        CrossPlatformService.InvokeOnMainThread(Runnable);
    }

    /// <inheritdoc/>
    public override void OnPageAppearing(object sender, EventArgs e)
    {
        if (wasPageAppearedBefore == false)
        {
            GenerateSignInWaitingPopUp();
        }

        wasPageAppearedBefore = true;
    }

    private void GenerateSignInWaitingPopUp()
    {
        void Runnable()
        {
            PopUpService.GeneratePopUp(PopUpNames.SignInWaitingPopUp);
        }

        CrossPlatformService.InvokeOnMainThread(Runnable);
    }

    public override void HandlePlatformEvent(PlatformEvents events)
    {
        base.HandlePlatformEvent(events);

        if (events == PlatformEvents.NetworkChange && wasPageAppearedBefore == false && HasInternetConnection())
        {
            // Only the content-unavailable popup is closed; any other visible popup stays open.
            if (PopUpService.IsAnyPopUpVisible() && PopUpService.GetCurrentPopup() == PopUpNames.EducationContentUnavailable)
            {
                PopUpService.ClosePopUp();
            }

            EducationDetailUrl = contentUrl;
        }
    }
}
