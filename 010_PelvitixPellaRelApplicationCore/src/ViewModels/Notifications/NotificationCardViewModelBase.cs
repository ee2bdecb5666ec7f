using System.Globalization;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Domain.NotificationProvider.Messenger.Model;

namespace Pelvitix.PellaRel.Application.Core.ViewModels.Notifications
{
    /// <summary>
    /// Base of the notification cards: shows one app notification, in the phone's language where
    /// the notification has it, else in its first language.
    /// </summary>
    public abstract class NotificationCardViewModelBase : ViewModelBase
    {
        private string title;
        private List<NotificationBody> notificationBodies;
        private DateTime messageDate;

        /// <summary>
        /// Whether the patient may close the card.
        /// </summary>
        public abstract bool IsDismissible { get; }

        public string Title
        {
            get => title;
            set => SetProperty(ref title, value);
        }

        public List<NotificationBody> NotificationBodies
        {
            get => notificationBodies;
            set => SetProperty(ref notificationBodies, value);
        }

        public DateTime MessageDate
        {
            get => messageDate;
            set => SetProperty(ref messageDate, value);
        }

        protected void DisplayNotificationMessage(Message message)
        {
            string language = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
            MessageBody body = message.Body?.FirstOrDefault(item => string.Equals(item.Language, language, StringComparison.OrdinalIgnoreCase)) ?? message.Body?.FirstOrDefault();
            Title = body?.Title;
            NotificationBodies = body?.NotificationBodies;
            MessageDate = message.DateEnabled;
        }
    }
}
