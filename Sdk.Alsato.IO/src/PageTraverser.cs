/*
 * Walks a MAUI view tree depth first. For each view with a one-tap TapGestureRecognizer, it
 * attaches an AlsatoPlatformEffectAndroid and subscribes a handler to that recognizer's Tapped
 * event. When the tap fires, the handler sends a synthetic native down and up pair through the
 * TouchDelegate installed on the effect's target view. Children of both layout families are
 * visited, and, when Telerik is present, side-drawer and slide-view contents as well. The effect
 * list also serves as the marker that keeps a view from being hooked twice.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using Microsoft.Maui.Controls;
using EltaRia;
using Sdk.Alsato.IO.Additions.internals.thirdPartyLibs;

#pragma warning disable CA1416 // Validate platform compatibility
namespace Sdk.Alsato.IO
{
    internal class PageTraverser
    {
        /// <summary>
        /// Delay in milliseconds before the single retry of adding the effect.
        /// </summary>
        private const int SLEEP_TIME = 100;
        /// <summary>
        /// Must match the private handler's name, because AddTapEventHandler looks it up by
        /// reflection.
        /// </summary>
        private const string TapEventHandlerMethodName = "Tap_Tapped";
        private const string TapEventName = "Tapped";

        internal void Traverse(ContentPage currentPage)
        {
            if (currentPage == null) return;
            var contentPage = currentPage.Content;
            if (contentPage != null)
            {
                Traverse(contentPage);
            }
        }

        internal void Traverse(View view)
        {
            if (view == null) return;

            // The view is hooked before its children, so parents are handled first.
            AddAlsatoDelegateAndGestureListener(view);

            // The two Layout types belong to separate class hierarchies, so each needs its own
            // check and overload.
            if (view is Layout forms)
            {
                HandleLayoutView(forms);
            }
            else if (view is Microsoft.Maui.Controls.Compatibility.Layout layout)
            {
                HandleLayoutView(layout);
            }

            // The drawer and slide-view children are not layout children, so they are reached only
            // through these Telerik lookups.
            if (Telerik.HasTelerik)
            {
                var drawerPage = RadSideDrawer.Content(view);
                if (drawerPage != null)
                {
                    Traverse(drawerPage.MainContent);
                    Traverse(drawerPage.DrawerContent);
                }

                var slideView = RadSlideView.Content(view);
                if (slideView != null)
                {
                    Traverse(slideView);
                }
            }
        }

        internal void HandleLayoutView(Layout layout)
        {
            foreach (var iChild in layout.Children)
            {
                var child = ((View)iChild);
                Traverse(child);
            }
        }

        internal void HandleLayoutView(Microsoft.Maui.Controls.Compatibility.Layout layout)
        {
            foreach (View child in layout.Children)
            {
                Traverse(child);
            }
        }

        internal bool AddAlsatoEffectToViewWithRetry(View view)
        {
            // The type name acts only as a non-null marker; with it, OnAttached prefers Control
            // over Container.
            var alsatoEffect = new AlsatoPlatformEffectAndroid(view.GetType().ToString());
            try
            {
                view.Effects.Add(alsatoEffect);
            }
            catch (Exception ex)
            {
                AlsatoLogger.Warn("AddAlsatoEffectToViewWithRetry, please make sure you've registered Effects in your app", ex);
                // One retry after SLEEP_TIME. A second failure gives false, so the caller skips
                // subscribing to the tap event.
                try
                {
                    // In the case of the app no initialized the Effects, .Add throws an exception
                    Thread.Sleep(SLEEP_TIME);
                    view.Effects.Add(alsatoEffect);
                }
                catch (Exception ex2)
                {
                    // In the case of the app no initialized the Effects, .Add throws an exception
                    AlsatoLogger.Warn("AddAlsatoEffectToViewWithRetry, retrying, please make sure you've registered Effects in your app", ex2);
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Hooks a view only when it has a one-tap TapGestureRecognizer and no
        /// AlsatoPlatformEffect yet. Any exception is logged and swallowed, so traversal goes on.
        /// </summary>
        internal View AddAlsatoDelegateAndGestureListener(View view)
        {
            try
            {
                var currentGesture = AlsatoGestureAnalyzer.getTapGestureRecognizerWithOneTap(view.GestureRecognizers);
                if (currentGesture == null) return view;

                // Avoid adding the delegate more than once
                var isExisting = view.Effects.OfType<AlsatoPlatformEffect>().Any();

                if (isExisting) return view;

                // When the effect was not added, Tapped is not subscribed either and nothing marks
                // the view, so a later traversal can try again.
                if (!AddAlsatoEffectToViewWithRetry(view)) return view;
                // The handler is subscribed only after the effect is in place, and later
                // traversals stop at the isExisting check, so each hooked view gets one handler.
                AddTapEventHandler(currentGesture);
            }
            catch (Exception ex)
            {
                AlsatoLogger.Warn("AddAlsatoDelegateAndGestureListener", ex);
            }

            return view;
        }

        private void Tap_Tapped(object sender, EventArgs e)
        {
            // Any sender that is not a View is ignored.
            if (sender is not View view) return;
            var alsatoEffect = view.Effects.OfType<AlsatoPlatformEffectAndroid>()?.First();
            if(alsatoEffect == null)
            {
                return;
            }
            if (alsatoEffect.TargetView == null) return;
            if (alsatoEffect.TargetView.TouchDelegate == null) return;
            // Touch Down
            var start = Android.Views.MotionEvent.Obtain(0, 0, Android.Views.MotionEventActions.Down, 0, 0, 0);
            alsatoEffect.TargetView.TouchDelegate.OnTouchEvent(start);
            // Touch Up
            var end = Android.Views.MotionEvent.Obtain(0, 0, Android.Views.MotionEventActions.Up, 0, 0, 0);
            alsatoEffect.TargetView.TouchDelegate.OnTouchEvent(end);
        }

        private void AddTapEventHandler(TapGestureRecognizer tap)
        {
            // The lookup is by name, so renaming Tap_Tapped without updating the constant leaves
            // methodInfo null and makes CreateDelegate throw; the caller's catch then logs it. The
            // delegate is bound to this traverser instance.
            var methodInfo = typeof(PageTraverser).GetMethod(TapEventHandlerMethodName, BindingFlags.NonPublic | BindingFlags.Instance);
            var eventInfo = typeof(TapGestureRecognizer).GetEvent(TapEventName);
            var handler = Delegate.CreateDelegate(eventInfo.EventHandlerType, this, methodInfo);
            eventInfo.AddEventHandler(tap, handler);
        }
    }
}
#pragma warning restore CA1416 // Validate platform compatibility
