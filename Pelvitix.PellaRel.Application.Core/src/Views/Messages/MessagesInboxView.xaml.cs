using System.Collections.Specialized;
using Pelvitix.PellaRel.Application.Core.ViewModels.Messages;
using Serilog;

namespace Pelvitix.PellaRel.Application.Core.Views.Messages
{
    /// <summary>
    /// The inbox page. The code of another product's inbox (shell navigation, rewards, tasks) is in
    /// the piece left out of the build, MessagesInboxView.OtherProduct.xaml.cs.
    /// </summary>
    public partial class MessagesInboxView : ContentPage
    {
        private readonly ILogger _logger = Log.Logger.ForContext("SourceContext", nameof(MessagesInboxView));
        private MessagesInboxViewModel _messagesInboxViewModel;

        public MessagesInboxView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The navigation service binds the view model after the page is made; the sort control
        /// follows the list of the view model the page is bound to.
        /// </summary>
        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            if (_messagesInboxViewModel != null)
            {
                _messagesInboxViewModel.Messages.CollectionChanged -= DateSortToggle;
            }

            _messagesInboxViewModel = BindingContext as MessagesInboxViewModel;
            if (_messagesInboxViewModel != null)
            {
                _messagesInboxViewModel.Messages.CollectionChanged += DateSortToggle;
            }
        }

        /// <summary>
        /// In the light theme the date sort control gets a 2-unit rounded border. In any other
        /// theme the shape, thickness and brush are all cleared, so no border from an earlier light
        /// state is left behind.
        /// </summary>
        private void DateSortToggle(object sender, NotifyCollectionChangedEventArgs e)
        {
            try
            {
                //Adding a border to the sort control button
                if (Microsoft.Maui.Controls.Application.Current.RequestedTheme == AppTheme.Light)
                {
                    dateSort.StrokeShape = new Microsoft.Maui.Controls.Shapes.RoundRectangle();
                    dateSort.StrokeThickness = 2;
                    dateSort.Stroke = new SolidColorBrush((Color)Microsoft.Maui.Controls.Application.Current.Resources["BrandColor80"]);
                }
                else
                {
                    dateSort.StrokeShape = null;
                    dateSort.StrokeThickness = 0;
                    dateSort.Stroke = null;
                }
            }
            catch (Exception ex)
            {
                // The error is logged instead of rethrown, so a failed border update does not
                // escape from the collection change notification.
                _logger.Error(ex, "There was an exception while adding a button border.");
            }
        }
    }
}
