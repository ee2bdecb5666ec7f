/*
 * Keeps the native button's content description equal to the element's AutomationId. When a child
 * sends an accessibility event while a haptic-feedback accessibility service is enabled, the
 * description switches to the button Text. Detaching the view writes the AutomationId back.
 */
using System.ComponentModel;
using Android.Content;
using Android.Views;
using Xamarin.Forms.Platform.Android;

namespace Pelvitix.PellaRel.Application.Droid.Renderers
{
    public class WordWrapButtonRenderer : ButtonRenderer
    {
        public WordWrapButtonRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
            if (Control != null && Element != null)
            {
                Control.ContentDescription = Element.AutomationId;
            }
        }

        public override bool OnRequestSendAccessibilityEvent(View? child, global::Android.Views.Accessibility.AccessibilityEvent? e)
        {
            if (Context != null && IsAccessibilityEnabled(Context) && child != null)
            {
                if (!string.IsNullOrEmpty(Element.AutomationId))
                {
                    // Only a child still carrying the AutomationId is changed, so the swap stays
                    // until a property change or detach restores the id.
                    if (Element.AutomationId.Equals(child?.ContentDescription))
                    {
                        child!.ContentDescription = Element.Text;
                    }
                }
            }

            return base.OnRequestSendAccessibilityEvent(child, e);
        }

        protected override void OnDetachedFromWindow()
        {
            base.OnDetachedFromWindow();
            if (!string.IsNullOrEmpty(Element.AutomationId))
            {
                Control.ContentDescription = Element.AutomationId;
            }
        }

        public static bool IsAccessibilityEnabled(Context context)
        {
            var am = (global::Android.Views.Accessibility.AccessibilityManager?)context.GetSystemService(Context.AccessibilityService);
            // A null manager or list makes this null != 0, which is true, so accessibility then
            // counts as enabled.
            return (am?.GetEnabledAccessibilityServiceList(global::Android.AccessibilityServices.FeedbackFlags.HapticFeedback)?.Count != 0);
        }
    }
}
