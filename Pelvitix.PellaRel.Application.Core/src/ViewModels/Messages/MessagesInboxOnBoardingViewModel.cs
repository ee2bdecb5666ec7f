/*
 * Runs a scripted onboarding walkthrough over the messages inbox. Each "got it" tap increments
 * OnboardingPageStatus, and the matching step either shows an overlay through the onboarding guide
 * service, fills the inbox with a generated sample message, or opens that message's onboarding
 * detail page. The sequence depends on the device type: Liberty gets three steps and other devices
 * get five before the flow closes. Overlay configurations take their highlight bounds from the
 * current MessagesInboxOnBoardingView, so those steps need that view on screen. Closing, including
 * through back, marks the Messages onboarding workflow completed and trims navigation back to
 * MessagesInboxViewModel.
 */
using System.Linq;
using System.Numerics;
using System.Threading.Tasks;
using System.Windows.Input;
using CommunityToolkit.Mvvm.ComponentModel;
using Pelvitix.PellaRel.Application.Core.Localization;
using Pelvitix.PellaRel.Application.Core.Services.Common;
using Pelvitix.PellaRel.Application.Core.Services.OnBoardingGuide;
using Pelvitix.PellaRel.Application.Core.Services.OnBoardingGuide.OnBoardingConfig;
using Pelvitix.PellaRel.Application.Core.Services.OnBoardingGuide.OnBoardingConfig.Messages;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Application.Core.Views.Messages;
using Pelvitix.PellaRel.Domain.NotificationProvider.Messenger;
using Pelvitix.PellaRel.Domain.NotificationProvider.Messenger.Interfaces;
using Pelvitix.PellaRel.Domain.OnboardingProvider.OnboardingProvider;
using Pelvitix.PellaRel.Domain.PatientMessageProvider.PatientMessaging.Interfaces;
using Pelvitix.PellaRel.Domain.PatientMessageProvider.PatientMessaging.Model;
using Pelvitix.PellaRel.Infrastructure.Common.Enums;
using Pelvitix.PellaRel.Infrastructure.Utilities.Collections;

namespace Pelvitix.PellaRel.Application.Core.ViewModels.Messages
{
    public class MessagesInboxOnBoardingViewModel : Common.ViewModelBase
    {
        private readonly IPatientMessageAggregateService _patientMessageAggregateService;
        private readonly IOnBoardingGuideService _onBoardingGuideService;
        /// <summary>
        /// Read once at construction and used to pick the configuration variants and the sample
        /// message variant. OnBoardingGotItCommandExecute reads the device type again from the
        /// feature configuration instead of using this field.
        /// </summary>
        private readonly DeviceType _deviceType;
        private bool _showNoMessagesImage;
        private bool _sendTransmissionIsVisible;
        private ObservableRangeCollection<PatientMessage> _inboxMessages;

        public MessagesInboxOnBoardingViewModel(IPatientMessageAggregateService patientMessageAggregateService)
        {
            _inboxMessages = new ObservableRangeCollection<PatientMessage>();
            RegisterBackButton(BackButtonCommand);

            _patientMessageAggregateService = patientMessageAggregateService;
            _onBoardingGuideService = ViewModelLocator.Resolve<IOnBoardingGuideService>();
            _deviceType = v_FeatureConfigurationService.GetFeatureConfigurationParameters().DeviceType;
            // The send-transmission control is shown for every device type except Liberty, which
            // matches the non-Liberty flow whose second step highlights it.
            if (_deviceType != DeviceType.Liberty)
            {
                SendTransmissionIsVisible = true;
            }
        }

        public ObservableRangeCollection<PatientMessage> InboxMessages
        {
            get => _inboxMessages;
            protected set => SetProperty(ref _inboxMessages, value);
        }

        public bool ShowNoMessagesImage
        {
            get => _showNoMessagesImage;
            protected set => SetProperty(ref _showNoMessagesImage, value);
        }

        public bool SendTransmissionIsVisible
        {
            get => _sendTransmissionIsVisible;
            set => SetProperty(ref _sendTransmissionIsVisible, value);
        }

        /// <summary>
        /// Each read of this property builds a new Command. Execute starts the async navigation and
        /// returns without waiting for it to finish.
        /// </summary>
        public ICommand MessageClickCommand =>
            new Command<PatientMessage>(async selectedPatientMsg => await NavigateToMessageDetailPage(selectedPatientMsg));

        public override void OnPageAppearing(object sender, EventArgs e)
        {
            // Only an appearance while onboarding has not started launches the flow. Setting the
            // status to InProgress keeps later appearances from restarting it.
            if (v_OnBoardingDisplayStatus == OnBoardingDisplayStatus.NotStarted)
            {
                // Resetting to PageClose first matters because each step method increments the
                // status before switching on it, so the first step entered is the value that
                // follows PageClose.
                OnboardingPageStatus = OnBoardingPageStatus.PageClose;
                OnBoardingGotItCommandExecute();

                v_OnBoardingDisplayStatus = OnBoardingDisplayStatus.InProgress;
            }
        }

        public override void OnBoardingCloseCommandExecute(bool isCompleted = false)
        {
            // isCompleted is passed only to the guide service. The Messages workflow is recorded
            // as Completed whatever the flag is: GoBack sends true and the step methods' default
            // branch sends false.
            _onBoardingGuideService.CloseOnBoarding(isCompleted);

            ViewModelLocator.Resolve<IOnboardingStatusProvider>()
                .SetOnboardingStatus(OnboardingWorkflow.Messages, OnboardingStatus.Completed);
            OnboardingPageStatus = OnBoardingPageStatus.PageClose;

            // The returned navigation task is not awaited, so this method returns before the stack
            // has been trimmed back to MessagesInboxViewModel.
            v_NavigationService.RemoveUpToAsync<MessagesInboxViewModel>();
        }

        public override void GoBack()
        {
            OnBoardingCloseCommandExecute(true);
        }

        public override void OnBoardingGotItCommandExecute()
        {
            if (v_FeatureConfigurationService.GetFeatureConfigurationParameters().DeviceType == DeviceType.Liberty)
            {
                ShowOnboardingScreensForLibre();
            }
            else
            {
                ShowOnboardingScreensForNonLibre();
            }
        }

        private void ShowOnboardingScreensForLibre()
        {
            OnBoardingPageStatus currentOnBoardingState = OnboardingPageStatus;
            // The increment comes before the switch, so each case names the step being entered.
            // Any value past Page3 falls to default and closes the flow.
            OnboardingPageStatus++;

            IOnBoardingGuideService onBoardingGuideService = ViewModelLocator.Resolve<IOnBoardingGuideService>();
            switch (OnboardingPageStatus)
            {
                case OnBoardingPageStatus.Page1:
                    onBoardingGuideService.ShowOnBoarding(GetMessageWelcomeConfiguration());
                    break;
                case OnBoardingPageStatus.Page2:
                    // Messages load after the increment, so GetSamplePatientMessage sees Page2 and
                    // builds the important variant for Liberty.
                    LoadMessages();
                    onBoardingGuideService.ShowOnBoarding(GetMsgInAppNotificationConfiguration());
                    break;
                case OnBoardingPageStatus.Page3:
                    // Opens the detail page for the sample message instead of showing an overlay.
                    // If the inbox is empty, FirstOrDefault gives null and
                    // NavigateToMessageDetailPage does nothing.
                    MessageClickCommand.Execute(InboxMessages.FirstOrDefault());
                    break;
                default:
                    OnBoardingCloseCommandExecute();
                    break;
            }
        }

        private void ShowOnboardingScreensForNonLibre()
        {
            OnBoardingPageStatus currentOnBoardingState = OnboardingPageStatus;
            OnboardingPageStatus++;

            IOnBoardingGuideService onBoardingGuideService = ViewModelLocator.Resolve<IOnBoardingGuideService>();
            switch (OnboardingPageStatus)
            {
                case OnBoardingPageStatus.Page1:
                    onBoardingGuideService.ShowOnBoarding(GetMessageWelcomeConfiguration());
                    break;
                case OnBoardingPageStatus.Page2:
                    // The empty-inbox image stays visible while the send-transmission button is
                    // highlighted, and LoadMessages clears it at the next step.
                    ShowNoMessagesImage = true;
                    onBoardingGuideService.ShowOnBoarding(GetSendTransmissionConfiguration());
                    break;
                case OnBoardingPageStatus.Page3:
                    // At Page3 the sample is the informational variant. Page4 reloads the inbox
                    // and replaces it with the important variant before the in-app notification
                    // overlay.
                    LoadMessages();
                    onBoardingGuideService.ShowOnBoarding(GetMessagesInboxConfiguration());
                    break;
                case OnBoardingPageStatus.Page4:
                    LoadMessages();
                    onBoardingGuideService.ShowOnBoarding(GetMsgInAppNotificationConfiguration());
                    break;
                case OnBoardingPageStatus.Page5:
                    MessageClickCommand.Execute(InboxMessages.FirstOrDefault());
                    break;
                default:
                    OnBoardingCloseCommandExecute();
                    break;
            }
        }

        /// <summary>
        /// Creates welcome message for the Message Inbox Onboarding flow.
        /// </summary>
        private OnBoardingViewConfiguration GetMessageWelcomeConfiguration()
        {
            return new MessagesWelcomeConfig(_deviceType);
        }

        /// <summary>
        /// Creates Send transmission configuration for the Message Inbox Onboarding flow.
        /// </summary>
        private OnBoardingViewConfiguration GetSendTransmissionConfiguration()
        {
            // The cast throws InvalidCastException if the current page is not a
            // MessagesInboxOnBoardingView, so this must only run while the onboarding view is
            // displayed.
            MessagesInboxOnBoardingView messagesInboxOnBoardingView = (MessagesInboxOnBoardingView)v_NavigationService.GetCurrentPage();

            return new SendTransmissionConfig(_deviceType)
            {
                HighlightedViewBound = messagesInboxOnBoardingView.GetSendTransmissionButtonArea()
            };
        }

        /// <summary>
        /// Creates Message Inbox configuration for the Message Inbox Onboarding flow.
        /// </summary>
        private OnBoardingViewConfiguration GetMessagesInboxConfiguration()
        {
            MessagesInboxOnBoardingView messagesInboxOnBoardingView = (MessagesInboxOnBoardingView)v_NavigationService.GetCurrentPage();

            return new MessagesInboxConfig(_deviceType)
            {
                HighlightedViewBound = messagesInboxOnBoardingView.GetTransmissionStatusArea()
            };
        }

        /// <summary>
        /// Creates In app notification configuration for the Message Inbox Onboarding flow.
        /// </summary>
        private OnBoardingViewConfiguration GetMsgInAppNotificationConfiguration()
        {
            MessagesInboxOnBoardingView messagesInboxOnBoardingView = (MessagesInboxOnBoardingView)v_NavigationService.GetCurrentPage();

            // Highlights the same transmission status area as the inbox step; only the
            // configuration type differs.
            return new MessagesInboxInAppConfig(_deviceType)
            {
                HighlightedViewBound = messagesInboxOnBoardingView.GetTransmissionStatusArea()
            };
        }

        protected void LoadMessages()
        {
            IEnumerable<PatientMessage> textMessages = new List<PatientMessage> { GetSamplePatientMessage() };

            IEnumerable<PatientMessage> translatedMessages = TranslateMessages(textMessages);
            // TakeWhile is deferred and stops at the first message that fails
            // IsValidForMessageList, dropping every later one. With the single sample this leaves
            // one message or none, and it is evaluated when ReplaceRange enumerates it on the main
            // thread.
            var validatedMessages = translatedMessages.TakeWhile(pm => pm.IsValidForMessageList());

            // The collection and flag changes are marshalled to the main thread because they drive
            // bound UI.
            v_CrossPlatformService.InvokeOnMainThread(() =>
            {
                InboxMessages.ReplaceRange(validatedMessages);
                ShowNoMessagesImage = false;
            });
        }

        private async Task NavigateToMessageDetailPage(PatientMessage message)
        {
            if (message != null)
            {
                // The detail view model receives the message's Source and Id packed into one
                // tuple.
                await v_NavigationService.NavigateToAsync<MessageDetailOnboardingViewModel>(
                    new Tuple<IPatientMessageService, string>(message.Source, message.Id), false, true);
            }
        }

        private PatientMessage GetSamplePatientMessage()
        {
            var title = new TranslatableString(Resources.Strings.Page_Clinic_Wizard_5_Title, true);
            var preview = new TranslatableString(Resources.Strings.Page_Clinic_Wizard_1_Message_3, true);
            // Source is the text of a fresh Guid, so every call produces a message with a new
            // identity.
            var id = Guid.NewGuid();
            string source = id.ToString();
            MessageUrgency urgency = MessageUrgency.Informational;
            DateTime timeSent = DateTime.Now;

            // && binds tighter than ||, so this reads as (Liberty and Page2) or Page4. Traced:
            // Liberty at Page2 is true, and so is non-Liberty at Page4, while non-Liberty at Page3
            // is false and keeps the informational defaults.
            if (_deviceType == DeviceType.Liberty && OnboardingPageStatus is OnBoardingPageStatus.Page2 || OnboardingPageStatus is OnBoardingPageStatus.Page4)
            {
                // Android and other platforms get different title strings for the important
                // variant.
                if (DeviceInfo.Platform == DevicePlatform.Android)
                {
                    title = new TranslatableString(Resources.Strings.Page_Messages_Action_11, true);
                }
                else
                {
                    title = new TranslatableString(Resources.Strings.Page_Messages_Action_5, true);
                }

                id = Guid.NewGuid();
                source = id.ToString();
                preview = new TranslatableString(Resources.Strings.Page_Clinic_Wizard_1_Message_3, true);
                urgency = MessageUrgency.Important;
                // The important variant is timestamped one day before now, while the default uses
                // the current time.
                timeSent = DateTime.Now.AddDays(-1);
            }

            var body = string.Empty;
            MessageStatus status = MessageStatus.Unread;
            DateTime readTime = DateTime.Now;
            DateTime deleteTime = DateTime.Now.AddDays(1);
            var appMessengerPatientMessageAdapter =
                new AppMessengerPatientMessageAdapter(ViewModelLocator.Resolve<IAppMessenger>(), null);
            var action = new TranslatableString(Resources.Strings.Page_Messages_Action_6, true);

            return new PatientMessage(source, title, preview, body, status, urgency, timeSent, readTime, deleteTime, appMessengerPatientMessageAdapter, action);
        }

        /// <summary>
        /// Translate the messages from Patient Aggregator to PellaRel.
        /// </summary>
        protected IEnumerable<PatientMessage> TranslateMessages(IEnumerable<PatientMessage> messages)
        {
            // Mutates each message in place and returns the same sequence, so callers see the
            // changed objects. The loop runs eagerly at the call, not on later enumeration.
            foreach (PatientMessage msg in messages)
            {
                if (msg.Title.NeedTranslation)
                {
                    msg.Title = new TranslatableString(msg.Title.Value.Localize(), true);
                }

                if (msg.Preview.NeedTranslation)
                {
                    msg.Preview = new TranslatableString(msg.Preview.Value.Localize(), true);
                }

                // The urgency label comes from the aggregate service's key for that urgency, which
                // is localized and then upper-cased with the current culture.
                var textToShow = _patientMessageAggregateService.GetLocalizedKeyForUrgency(msg.Urgency).Localize();
                msg.UrgencyToString = textToShow.ToUpper();
            }

            return messages;
        }
    }
}
