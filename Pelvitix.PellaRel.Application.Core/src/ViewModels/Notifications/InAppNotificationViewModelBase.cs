/*
 * Holds a notification's title, bodies, date and share flag for binding. A derived view model
 * fills them through DisplayNotificationMessage from a Message, and the share and link commands
 * read them back when they run.
 */
using System.Globalization;
using System.Windows.Input;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Domain.NotificationProvider.Messenger.Model;

namespace Pelvitix.PellaRel.Application.Core.ViewModels.Notifications
{
    /// <summary>
    /// An app notification shown in the app: its title, bodies and date, in the phone's language
    /// where the notification has it, else in its first language; a sharable one can be shared,
    /// and its links open in the browser.
    /// </summary>
    public abstract class InAppNotificationViewModelBase : ViewModelBase
    {
        private string title;
        private List<NotificationBody> notificationBodies;
        private DateTime messageDate;
        private bool isShareIconVisible;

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

        public bool IsShareIconVisible
        {
            get => isShareIconVisible;
            set => SetProperty(ref isShareIconVisible, value);
        }

        /// <summary>
        /// A new command is created each time this property is read; the shared text is each body's
        /// Content joined by line breaks, and it is empty when there are no bodies.
        /// </summary>
        public ICommand ShareCommand => new Command(async () => await Share.Default.RequestAsync(new ShareTextRequest
        {
            Title = Title,
            Text = string.Join(Environment.NewLine, NotificationBodies?.Select(body => body.Content) ?? Enumerable.Empty<string>()),
        }));

        /// <summary>
        /// new Uri throws for a null, relative or malformed Url, so such a link fails inside the
        /// async command and no browser opens.
        /// </summary>
        public ICommand LinkCommand => new Command<Link>(async link => await v_CrossPlatformService.OpenDefaultBrowser(new Uri(link.Url)));

        protected void DisplayNotificationMessage(Message message)
        {
            string language = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
            // The body whose Language matches the UI culture's two-letter code, ignoring case, is
            // chosen, else the first body; a null or empty Body leaves Title and
            // NotificationBodies null while the date and share flag are still set.
            MessageBody body = message.Body?.FirstOrDefault(item => string.Equals(item.Language, language, StringComparison.OrdinalIgnoreCase)) ?? message.Body?.FirstOrDefault();
            Title = body?.Title;
            NotificationBodies = body?.NotificationBodies;
            MessageDate = message.DateEnabled;
            IsShareIconVisible = message.IsSharable;
        }
    }
}
