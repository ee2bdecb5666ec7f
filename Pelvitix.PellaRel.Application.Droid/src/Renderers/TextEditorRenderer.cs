using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Text;
using Android.Views.InputMethods;
using System.ComponentModel;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using AEditorRenderer = Xamarin.Forms.Platform.Android.EditorRenderer;
using AColor = Android.Graphics.Color;

namespace Pelvitix.PellaRel.Application.Droid.Renderers
{
    /// <summary>
    /// Text editor renderer.
    /// </summary>
    /// <seealso cref="Xamarin.Forms.Platform.Android.EditorRenderer" />
    public class TextEditorRenderer : AEditorRenderer
    {
        /// <summary>
        /// The x amarin color dark gray
        /// </summary>
        private static Xamarin.Forms.Color XamarinColorDarkGray = (Xamarin.Forms.Color)Xamarin.Forms.Application.Current.Resources["DarkGray"];
        /// <summary>
        /// The orage color
        /// </summary>
        private static Xamarin.Forms.Color XamarinColorOrange = (Xamarin.Forms.Color)Xamarin.Forms.Application.Current.Resources["Orange"];

        /// <summary>
        /// Initializes a new instance of the <see cref="TextEditorRenderer"/> class.
        /// </summary>
        /// <param name="context">The context.</param>
        public TextEditorRenderer(Context context) : base(context)
        {
        }

        /// <summary>
        /// Called when [element changed].
        /// </summary>
        /// <param name="e">The <see cref="Xamarin.Forms.Platform.Android.ElementChangedEventArgs{Editor}"/> instance containing the event data.</param>
        protected override void OnElementChanged(Xamarin.Forms.Platform.Android.ElementChangedEventArgs<Xamarin.Forms.Editor> e)
        {
            base.OnElementChanged(e);

            if (e.OldElement == null)
            {
                if (Control != null)
                {
                    // The background is built only for a new control, when no old element exists,
                    // so a reused renderer keeps its current border.
                    var gd = new GradientDrawable();
                    gd.SetColor(AColor.Transparent);
                    Control.SetBackground(gd);
                    // The second SetRawInputType call replaces the first, so only the auto-correct
                    // flag remains in effect.
                    Control.SetRawInputType(InputTypes.TextFlagNoSuggestions);
                    Control.SetRawInputType(InputTypes.TextFlagAutoCorrect);
                    gd.SetColor(17170455);
                    gd.SetCornerRadius(4f);
                    // The default border is a 2-pixel dark-gray stroke with 4-unit rounded
                    // corners.
                    gd.SetStroke(2, XamarinColorDarkGray.ToAndroid());
                    Control.SetBackground(gd);
                }
            }
        }

        /// <summary>
        /// This method is called when a property on the underlying Xamarin.Forms element has changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="PropertyChangedEventArgs" /> instance containing the event data.</param>
        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);

            if (e.PropertyName == nameof(Editor.Text) && Control != null)
            {
                // A null native text counts as length 0 and keeps the gray border.
                var textLength = Control.Text != null ? Control.Text.Length : 0;
                // A fresh drawable replaces the background on every text change, so the fill and
                // corner radius set at creation are not kept here.
                var gd = new GradientDrawable();
                // Text longer than 250 characters switches the border to orange; 250 or fewer
                // keeps it dark gray.
                if (textLength > 250)
                {
                    gd.SetStroke(2, XamarinColorOrange.ToAndroid());
                }
                else
                {
                    gd.SetStroke(2, XamarinColorDarkGray.ToAndroid());
                }

                Control.SetBackground(gd);
            }
        }
    }
}
