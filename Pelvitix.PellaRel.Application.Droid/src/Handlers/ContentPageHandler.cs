using Microsoft.Maui;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Handlers;
using Microsoft.Maui.Platform;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Infrastructure.Utilities.DependencyService;
using FlowDirection = Microsoft.Maui.FlowDirection;

namespace Pelvitix.PellaRel.Application.Droid.Handlers
{
    /// <summary>
    /// Handler to dismiss keyboard on any screen
    /// </summary>
    public class ContentPageHandler : PageHandler
    {
        /// <summary>
        /// This is null when the page is not a ContentPage.
        /// </summary>
        private ContentPage ContentPage => this.VirtualView as ContentPage;

        /// <summary>
        /// Method to connecting handler to virtual view
        /// </summary>
        /// <param name="platformView">ContentViewGroup</param>
        protected override void ConnectHandler(ContentViewGroup platformView)
        {
            if (this.ContentPage != null)
            {
                // The direction is read once at connect, so a device direction change applies only
                // to pages connected afterwards.
                this.ContentPage.FlowDirection = AppInfo.RequestedLayoutDirection == LayoutDirection.RightToLeft ? FlowDirection.RightToLeft : FlowDirection.LeftToRight;

                //// Mapper Keyboard overlay
                //// reference : https://learn.microsoft.com/en-us/previous-versions/xamarin/xamarin-forms/user-interface/keyboard/layout
                this.ContentPage.HideSoftInputOnTapped = true;
            }
        }

        /// <summary>
        /// Disconnect Handler
        /// </summary>
        /// <param name="platformView"></param>
        protected override void DisconnectHandler(ContentViewGroup platformView)
        {
            //// To dismiss keyboard on any screen
            var dependencyService = ViewModelLocator.Resolve<IDependencyService>();
            // Resolved on every disconnect, so IKeyboardHelper must be registered before any page
            // closes.
            var keyboardHelper = dependencyService.Get<IKeyboardHelper>();
            // The keyboard is hidden before the base disconnect, while the page's view is still
            // attached.
            keyboardHelper.HideKeyboard();

            base.DisconnectHandler(platformView);
        }
    }
}
