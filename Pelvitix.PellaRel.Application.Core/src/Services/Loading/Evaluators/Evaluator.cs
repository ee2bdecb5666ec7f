using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;
using Pelvitix.PellaRel.Application.Core.Services.Loading.Interfaces;
using Pelvitix.PellaRel.Application.Core.Services.Navigation;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Application.Core.ViewModels.Notifications;
using Pelvitix.PellaRel.Domain.NotificationProvider.Messenger;
using Pelvitix.PellaRel.Domain.NotificationProvider.Messenger.Model;
using Pelvitix.PellaRel.Domain.PatientMessageProvider.PatientMessaging.Model;
using Pelvitix.PellaRel.Domain.UserManagement;
using Pelvitix.PellaRel.Infrastructure.Common.Enums;
using Pelvitix.PellaRel.Infrastructure.Utilities.CrossPlatformService;
using Serilog;

namespace Pelvitix.PellaRel.Application.Core.Services.Loading.Evaluators;

/// <summary>
/// One step of the loading evaluation: each evaluator looks at the result and hands it on to its
/// successor, or ends the chain.
/// </summary>
public abstract class Evaluator : IStatusEvaluator
{
    protected IStatusEvaluator successor;

    protected readonly IPellaRelUser v_PellaRelUser;

    protected readonly ICrossPlatformService v_CrossPlatformService;

    protected Evaluator()
    {
        v_PellaRelUser = ViewModelLocator.Resolve<IPellaRelUser>();
        v_CrossPlatformService = ViewModelLocator.Resolve<ICrossPlatformService>();
    }

    protected abstract ILogger Logger { get; }

    public void SetSuccessor(IStatusEvaluator successor)
    {
        this.successor = successor;
    }

    public IStatusEvaluator GetSuccessor()
    {
        return successor;
    }

    public abstract Task<LoadingEvaluationResult> EvaluateStatus(LoadingEvaluationResult evaluationResult, bool isLaunchNotResume);

    /// <summary>
    /// Notification cards are looked for when a signed-in patient who has agreed to the terms of
    /// use and the privacy statement of this version starts the app and nothing earlier in the
    /// chain failed.
    /// </summary>
    protected bool ShouldNotificationCardEvaluationContinuationCheckResult(LoadingEvaluationResult evaluationResult)
    {
        return evaluationResult.IsLaunchNotResume
               && evaluationResult.LoadingEvaluationStatus == LoadingEvaluationStatus.PassedSoFar
               && v_PellaRelUser.HasUserLoggedIn()
               && v_PellaRelUser.UserAccountState.HasAgreedToTermsAndPrivacyStatementOf(v_CrossPlatformService.GetAppVersionInfo());
    }

    /// <summary>
    /// The phone's language, clinic region, OS and model, which notifications are tagged with.
    /// </summary>
    protected NotificationFilters GetNotificationFilters()
    {
        return new NotificationFilters
        {
            SupportedLanguage = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName,
            CareLinkRegion = v_PellaRelUser.UserAccountState.ClinicLocation.ToString(),
            CurrentOS = v_CrossPlatformService.GetMobilePlatform() == MobilePlatform.Android ? OSType.Android : OSType.IOS,
            OSVersion = v_CrossPlatformService.GetOperatingSystemVersion(),
            DeviceModelName = v_CrossPlatformService.GetModelName(),
        };
    }

    /// <summary>
    /// Shows the notification cards of the messages on top of the current page.
    /// </summary>
    public static Task DisplayNotificationCardAsync(List<Message> messages, MessageType notificationCardType)
    {
        var navigationService = ViewModelLocator.Resolve<INavigationService>();
        return notificationCardType == MessageType.NonDismissibleCard
            ? navigationService.NavigateToModalAsync<NonDismissibleNotificationCardViewModel>(messages)
            : navigationService.NavigateToModalAsync<DismissibleNotificationCardViewModel>(messages);
    }
}
