/*
 * Maps the drawer state of the app's root page onto the listener. An open FlyoutPage or Shell
 * flyout triggers OnDrawerOpen, a closed one OnDrawerClosed, and any other root page is reported
 * as closed. The listener may be null; every notification is then a no-op.
 */
using Microsoft.Maui.Controls;
using Sdk.Alsato.IO.Sdk.Xamarin;

#pragma warning disable CA1416 // Validate platform compatibility
namespace Sdk.Alsato.IO
{
    internal class FlyoutHandler
    {
        private XamarinFlyoutPageListener flyoutPageListener;

        internal FlyoutHandler(XamarinFlyoutPageListener listener)
        {
            flyoutPageListener = listener;
        }

        internal void HandleFlyout(Page mainPage)
        {
            // The pattern match narrows the static type, so each call binds to the matching
            // private overload rather than recursing into this one.
            if (mainPage is FlyoutPage flyoutPage)
            {
                HandleFlyout(flyoutPage);
                return;
            }

            if (mainPage is Shell shell)
            {
                HandleFlyout(shell);
                return;
            }

            // A root that is neither a FlyoutPage nor a Shell, including a null page, is reported
            // as a closed drawer.
            flyoutPageListener?.OnDrawerClosed();
        }

        private void HandleFlyout(FlyoutPage flyoutPage)
        {
            if (flyoutPage == null) return;
            if (flyoutPage.IsPresented)
            {
                OpenFlyout();
            }
            else
            {
                CloseFlyout();
            }
        }

        private void HandleFlyout(Shell shellPage)
        {
            if (shellPage == null) return;

            if (shellPage.FlyoutIsPresented)
            {
                OpenFlyout();
            }
            else
            {
                CloseFlyout();
            }
        }

        private void OpenFlyout()
        {
            flyoutPageListener?.OnDrawerOpen();
        }

        private void CloseFlyout()
        {
            flyoutPageListener?.OnDrawerClosed();
        }
    }
}
#pragma warning restore CA1416 // Validate platform compatibility
