/*
 * Gives a CustomPickerControl a native background built from a named drawable resource. When the
 * element is attached, its Image name goes to AddPickerStyles. That method stacks a transparent
 * shape under the bitmap that GetDrawable finds. If no bitmap is found, the background holds only
 * the transparent layer.
 */
using Android.Content;
using Android.Graphics.Drawables;
using AndroidX.Core.Content;
using Pelvitix.PellaRel.Application.Core.Controls;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Android.Graphics;
using Android.Views;

namespace Pelvitix.PellaRel.Application.Droid.Renderers
{
    public class CustomPickerControlRenderer : PickerRenderer
    {
        public CustomPickerControlRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Picker> e)
        {
            base.OnElementChanged(e);

            CustomPickerControl cp = (CustomPickerControl)base.Element!;

            // A null or empty Image leaves the default picker background in place.
            if (Control != null && Element != null && !string.IsNullOrEmpty(cp.Image))
            {
                Control.Background = AddPickerStyles(cp.Image);
            }
        }

        public LayerDrawable? AddPickerStyles(string imagePath)
        {
            var gradientDrawable = new ShapeDrawable();
            
            if (gradientDrawable.Paint != null)
            {
                gradientDrawable.Paint.Color = Android.Graphics.Color.Transparent;
            }
            var bitmap = GetDrawable(imagePath);
            // Layer 0 is always the transparent shape, and a found bitmap is drawn above it as
            // layer 1.
            Drawable[] layers = (bitmap != null) ? new Drawable[] { gradientDrawable, bitmap } : new Drawable[] { gradientDrawable };
            var layerDrawable = new LayerDrawable(layers);
            layerDrawable.SetLayerInset(0, 0, 0, 0, 0); // Sets start,top, end,bottom paddings
            return layerDrawable;
        }

        private BitmapDrawable? GetDrawable(string imagePath)
        {
            // GetIdentifier returns 0 when the app package has no drawable with that name, so null
            // is returned.
            var resID = Resources!.GetIdentifier(imagePath, "drawable", Context?.PackageName);
            if (resID == 0)
            {
                return null;
            }
            var imgDrawable = (BitmapDrawable?)ContextCompat.GetDrawable(Context!, resID);
            var bitmap = imgDrawable?.Bitmap;
            if (bitmap == null)
            {
                return null;
            }
            // The bitmap is rescaled to 70 by 70 pixels and pinned to the right of its layer, so
            // it does not stretch across the picker.
            var scaledImage = new BitmapDrawable(Resources, Android.Graphics.Bitmap.CreateScaledBitmap(bitmap, 70, 70, true)) { Gravity = GravityFlags.Right};
            return scaledImage;
        }
    }
}
