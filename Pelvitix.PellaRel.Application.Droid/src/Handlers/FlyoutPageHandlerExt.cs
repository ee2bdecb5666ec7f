using AndroidX.DrawerLayout.Widget;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Handlers;
using Microsoft.Maui;

namespace Pelvitix.PellaRel.Application.Droid.Handlers
{
    /// <summary>
    /// This class is used for provide the layout directio of the FlyoutPage in runtime
    /// This one allows us to use dynamic main thread culture instead of static layout direction
    /// from MAUI application main activity.
    /// </summary>
    public class FlyoutPageHandlerExt : FlyoutViewHandler
    {
        private FlyoutPage? FlyoutPageCustom => VirtualView as FlyoutPage;

        /// <summary>
        /// Initializes a new instance of the <see cref="FlyoutPageHandlerExt"/> class.
        /// </summary>
        public FlyoutPageHandlerExt()
            : base()
        {
        }

        /// <summary>
        /// This method will trigger while loading the view handler of FlyoutPage
        /// We used here for handling the runtime layout direction.
        /// </summary>
        /// <param name="platformView">Platform dependent view.</param>
        protected override void ConnectHandler(Android.Views.View platformView)
        {
            base.ConnectHandler(platformView);
            if (FlyoutPageCustom != null)
            {
                if (platformView is DrawerLayout drawerLayout)
                {
                    // The drawer is locked closed so it cannot be swiped open.
                    drawerLayout.SetDrawerLockMode(DrawerLayout.LockModeLockedClosed);
                }

                // The flow direction is set opposite to the app's requested layout direction.
                FlyoutPageCustom.FlowDirection = AppInfo.RequestedLayoutDirection == LayoutDirection.RightToLeft
                    ? FlowDirection.LeftToRight
                    : FlowDirection.RightToLeft;
            }
        }
    }
}
