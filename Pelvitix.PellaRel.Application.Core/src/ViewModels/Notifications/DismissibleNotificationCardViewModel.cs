/*
 * Shows a list of messages one at a time on a dismissible modal card. InitializeAsync takes a list
 * of Message as navigation data and shows its first entry. Each acknowledgment marks the shown
 * message read through the app messenger, removes it from the front of the list and shows the next
 * one. When the list runs out, the modal closes and a flag and platform event are stored.
 * OnPageDisappearing then sends that event on the main thread after a 500 ms delay, using the
 * startup-complete event only when the previous page was the splash screen.
 */
using System.Windows.Input;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Application.Core.ViewModels.SignUpSignIn;
using Pelvitix.PellaRel.Domain.NotificationProvider.Messenger.Interfaces;
using Pelvitix.PellaRel.Domain.NotificationProvider.Messenger.Model;
using Pelvitix.PellaRel.Infrastructure.Platform.PlatformServices;
using Pelvitix.PellaRel.Infrastructure.Utilities.ApplicationContainer;

namespace Pelvitix.PellaRel.Application.Core.ViewModels.Notifications
{
    /// <summary>
    /// Viewmodel class for dismissible notification card.
    /// </summary>
    public class DismissibleNotificationCardViewModel : NotificationCardViewModelBase
    {
        /// <inheritdoc/>
        public override bool IsDismissible => true;

        private List<Message> messagesList;

        private List<Message> MessagesList
        {
            get
            {
                return messagesList;
            }

            set
            {
                messagesList = value;
            }
        }

        private Message CurrentMessage;
        private PlatformEvents platformEvent;
        private bool shouldTriggerPlatformEvent;

        /// <summary>
        /// Each read of this property builds a new Command around the acknowledgment handler.
        /// </summary>
        public ICommand NotificationAcknowledged => new Command(() =>
           {
               HandleNotificationAcknowledgment();
           });

        /// <inheritdoc/>
        public override Task InitializeAsync(object navigationData)
        {
            if (navigationData is List<Message> messages)
            {
                MessagesList = messages;
                OnInitializePage();
            }

            return base.InitializeAsync(navigationData);
        }
        private void OnInitializePage()
        {
            // The current message is always the head of the list, which is why acknowledgment
            // removes index 0; the list must hold at least one message here.
            CurrentMessage = MessagesList.First();
            DisplayNotificationMessage(CurrentMessage);
        }

        public void HandleNotificationAcknowledgment()
        {
            ApplicationContainer.Resolve<IAppMessenger>().UpdateMessageStatusToRead(CurrentMessage.MessageId);
            if (MessagesList.Count > 0)
            {
                MessagesList.RemoveAt(0);
            }

            if (MessagesList.Count > 0)
            {
                OnInitializePage();
            }
            else
            {
                // These are set before the modal closes so OnPageDisappearing, which runs as the
                // page leaves, already sees the flag and the chosen event.
                shouldTriggerPlatformEvent = true;
                platformEvent = v_NavigationService.PreviousPageViewModel is SplashScreenViewModel ? PlatformEvents.PlatformEvent_StartupFlowComplete : PlatformEvents.PlatformEvent_Undefined;
                _ = v_NavigationService.CloseModalAsync();
            }
        }

        /// <inheritdoc/>
        public override void OnPageDisappearing(object sender, EventArgs e)
        {
            base.OnPageDisappearing(sender, e);
            if (shouldTriggerPlatformEvent)
            {
                _ = Task.Run(async () =>
                                            {
                                                // The wait runs on a pool thread so the UI is not
                                                // blocked; the handler call is then moved back onto
                                                // the main thread.
                                                await Task.Delay(500);
                                                v_CrossPlatformService.InvokeOnMainThread(() =>
                                                {
                                                    ViewModelLocator.Resolve<IPlatformStateEvents>().HandlePlatformEvents(platformEvent);
                                                });
                                            });
            }
        }
    }
}
