/*
 * An effect that chooses which native Android view to hook when it is attached, and hands that
 * view to the touch-delegate installer. PageTraverser later reads TargetView to replay taps. The
 * view name is set only by the internal constructor, so an instance made with the public
 * constructor always falls back to Container.
 */
using Android.Graphics;
using Android.Views;
using Android.Widget;
using EltaRia;
using Sdk.Alsato.IO.Sdk.Xamarin;

#pragma warning disable CA1416 // Validate platform compatibility
namespace Sdk.Alsato.IO
{
    public class AlsatoPlatformEffectAndroid : AlsatoPlatformEffect
    {
        private readonly string view;

        public AlsatoPlatformEffectAndroid() { }

        internal View TargetView { get; private set; }

        internal AlsatoPlatformEffectAndroid(string view)
        {
            this.view = view;
        }

        protected override void OnAttached()
        {
            // Control is used only when a view name was given. Otherwise, or when Control is null,
            // Container is used. With neither, nothing is hooked and TargetView stays null, which
            // makes the tap handler in PageTraverser return early.
            if (Control != null && view != null)
            {
                TargetView = Control;
            }
            else if (Container != null)
            {
                TargetView = Container;
            }
            else
            {
                return;
            }


            XamarinAddAlsatoTouchDelegate.AddAlsatoDelegate(TargetView);
        }

#pragma warning disable CA1822 // Mark members as static
        protected override void OnDetached() { }
#pragma warning restore CA1822 // Mark members as static
    }
}
#pragma warning restore CA1416 // Validate platform compatibility
