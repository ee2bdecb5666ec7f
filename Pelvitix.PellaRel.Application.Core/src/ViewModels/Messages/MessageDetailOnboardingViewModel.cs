/*
 * Runs the onboarding walkthrough on the message detail page by showing a sample message built in
 * memory and stepping through the walkthrough pages. On iOS the walkthrough starts when navigation
 * finishes; on other platforms it starts when DisClaimerModalEvent is called. Initialize only acts
 * while the display status is NotStarted. It shows the sample message, then resets the page status
 * and advances once, which either highlights the share area or closes the walkthrough. Closing,
 * including on back, is passed to the resolved MessagesInboxOnBoardingViewModel.
 */
using System;
using CommunityToolkit.Mvvm.Input;
using Pelvitix.PellaRel.Application.Core.Services.Common;
using Pelvitix.PellaRel.Application.Core.Services.OnBoardingGuide;
using Pelvitix.PellaRel.Application.Core.Services.OnBoardingGuide.OnBoardingConfig.Messages;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Application.Core.Views.Messages;
using Pelvitix.PellaRel.Domain.NotificationProvider.Messenger;
using Pelvitix.PellaRel.Domain.NotificationProvider.Messenger.Interfaces;
using Pelvitix.PellaRel.Domain.PatientMessageProvider.PatientMessaging.Interfaces;
using Pelvitix.PellaRel.Domain.PatientMessageProvider.PatientMessaging.Model;
using Pelvitix.PellaRel.Infrastructure.Common.Enums;
using Pelvitix.PellaRel.Application.Core.Localization;
using Pelvitix.PellaRel.Infrastructure.Utilities.DomainConfiguration;
using Pelvitix.PellaRel.Infrastructure.Utilities.ApplicationContainer;
using Pelvitix.PellaRel.Infrastructure.Utilities.CrossPlatformService;

namespace Pelvitix.PellaRel.Application.Core.ViewModels.Messages;

public class MessageDetailOnboardingViewModel : MessageDetailViewModel
{
    private readonly IAppMessenger _appMessenger;
    private readonly DeviceType _deviceType;
    public MessageDetailOnboardingViewModel(IPatientMessageAggregateService patientMessageAggregateService)
        : base(patientMessageAggregateService)
    {
        RegisterBackButton(BackButtonCommand);
        // The device type is stored here because GetMessageShareConfig needs it each time the
        // share step is shown.
        _deviceType = v_FeatureConfigurationService.GetFeatureConfigurationParameters().DeviceType;
        _appMessenger = ViewModelLocator.Resolve<IAppMessenger>();
    }

    /// <summary>
    /// When the navigation is finished and the page is visible
    /// </summary>
    internal override void OnPageNavigated()
    {
        base.OnPageNavigated();

        if (ApplicationContainer.Resolve<ICrossPlatformService>().GetMobilePlatform() == MobilePlatform.iOS)
        {
            Initialize();
        }
    }
    
    /// <summary>
    /// On Android the walkthrough starts once the page has its size.
    /// </summary>
    internal void DisClaimerModalEvent()
    {
        Initialize();
    }

    internal void Initialize()
    {
        // This guard keeps the walkthrough from starting twice if both the iOS navigation path and
        // DisClaimerModalEvent reach here. The status becomes InProgress only after the first step
        // has run.
        if (v_OnBoardingDisplayStatus == OnBoardingDisplayStatus.NotStarted)
        {
            ShowOnboardingMessage();

            // Resetting to PageClose means the increment in MoveToNextOnBoardingPage moves to the
            // next enum value. Only if that value is Page1 is the share highlight shown; otherwise
            // the walkthrough closes right away.
            OnboardingPageStatus = OnBoardingPageStatus.PageClose;
            OnBoardingGotItCommandExecute();

            v_OnBoardingDisplayStatus = OnBoardingDisplayStatus.InProgress;
        }
    }

    /// <summary>
    /// Back click logic
    /// </summary>
    public override void GoBack()
    {
        // Back does not navigate. It ends the walkthrough and passes true as isCompleted.
        OnBoardingCloseCommandExecute(true);
    }
    
    public override void OnBoardingCloseCommandExecute(bool isCompleted = false)
    {
        var messageInboxOnBoardingVm = ViewModelLocator.Resolve<MessagesInboxOnBoardingViewModel>();
        // If no inbox onboarding view model resolves, the null-conditional call does nothing, and
        // the walkthrough stays open.
        messageInboxOnBoardingVm?.OnBoardingCloseCommandExecute(isCompleted);
    }
    
    public override void OnBoardingGotItCommandExecute()
    {
        MoveToNextOnBoardingPage();
    }
    
    private void MoveToNextOnBoardingPage()
    {
        // The status moves forward one enum value on each call. For example, Got It pressed on
        // Page1 moves past Page1, so the else branch closes the walkthrough with isCompleted set
        // to true.
        OnboardingPageStatus++;
        var onboardingGuideService = ViewModelLocator.Resolve<IOnBoardingGuideService>();
        if (OnboardingPageStatus == OnBoardingPageStatus.Page1)
        {
            onboardingGuideService.ShowOnBoarding(GetMessageShareConfig());
        }
        else
        {
            OnBoardingCloseCommandExecute(true);
        }
    }
    
    private void ShowOnboardingMessage()
    {
        var messageDetailOnboardingMessage = GetMessageDetailOnboardingMessage();
        UpdateView(messageDetailOnboardingMessage);
    }
    
    private PatientMessage GetMessageDetailOnboardingMessage()
    {
        var subject = new TranslatableString(LocalizationString.MESSAGE_ONBOARDING_SUBJECT, true);
        // A new Guid is made on each call, so every Initialize run builds a separate sample
        // message.
        var id = Guid.NewGuid().ToString();
        var urgency = MessageUrgency.Informational;
        var sender = new TranslatableString(string.Empty,false);
        var migratedTitleKey = "OnboardingMessage".Localize();
        // The localized key is wrapped in double braces to form the body text.
        var body = "{{" + migratedTitleKey + "}}";
        var status = MessageStatus.Unread;
        var receivedDate = DateTime.Now;
        var eventDate = DateTime.Now;
        var lastUpdate = DateTime.Now;
        var messageBatchingService = new AppMessengerPatientMessageAdapter(_appMessenger, null);
        var action = new TranslatableString(LocalizationText.LEARN_MORE, true);

        return new PatientMessage(id, subject, sender, body, status, urgency, eventDate,
                                  receivedDate, lastUpdate, messageBatchingService, action);
    }
    
    private OnBoardingViewConfiguration GetMessageShareConfig()
    {
        // The cast requires the current page to be a MessageDetailView. Any other page throws an
        // InvalidCastException before the highlight bound is read.
        var detailView = (MessageDetailView)NavigationService.GetCurrentPage();
        var messageShareConfig = new MessageShareConfig(_deviceType)
        {
            HighlightedViewBound = detailView.GetShareContentArea(),
        };
        return messageShareConfig;
    }
}
