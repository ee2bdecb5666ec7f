using AndroidX.AppCompat.Widget;
using Android.Widget;
using Microsoft.Maui.Handlers;
using Android.Graphics;
using Android.Graphics.Drawables.Shapes;
using Android.Graphics.Drawables;
using Microsoft.Maui.Controls.Compatibility.Platform.Android;
using Microsoft.Maui.Controls.Platform;
using Pelvitix.PellaRel.Application.Core.Controls;

namespace Pelvitix.PellaRel.Application.Droid.Handlers
{
    /// <summary>
    /// Border Entry handler
    /// </summary>
    public class BorderEntryHandler : EntryHandler
    {
        /// <summary>
        /// This is null when the virtual view is not a BorderEntry.
        /// </summary>
        private BorderEntry? borderEntry => this.VirtualView as BorderEntry;

        /// <summary>
        /// Constructor to map
        /// </summary>
        public BorderEntryHandler() : base(BorderEntryMapper)
        {
        }

        #region PROPERTY MAPPERS

        /// <summary>
        /// Extends EntryHandler.Mapper; each key reapplies the matching BorderEntry property whenever it
        /// changes.
        /// </summary>
        private static readonly PropertyMapper<BorderEntry, BorderEntryHandler> BorderEntryMapper = new PropertyMapper<BorderEntry, BorderEntryHandler>(EntryHandler.Mapper)
        {
            [nameof(BorderEntry.BorderColor)] = MapBorderColor,
            [nameof(BorderEntry.MaxLength)] = MapMaxLength,
            [nameof(BorderEntry.Text)] = MapText
        };

        private static void MapBorderColor(BorderEntryHandler handler, BorderEntry entry)
        {
            // A mapper can run before the platform view exists; nothing is drawn then.
            if (handler.PlatformView == null) { return; }

            Drawable? platformBorderColorDrawable;
            var borderColorDrawable = new ShapeDrawable(new RectShape());
            // If entry or Paint is null, the drawable keeps its default fill paint.
            if (borderColorDrawable.Paint != null && entry != null)
            {
                borderColorDrawable.Paint.SetStyle(Paint.Style.Stroke);
                // The width is in pixels, and the stroke straddles the rectangle edge.
                borderColorDrawable.Paint.StrokeWidth = 2.5f;
                borderColorDrawable.Paint.Color = entry.BorderColor.ToAndroid();
            }
            // Padding is in pixels (left 20, top/right/bottom 10), so the text sits inside the
            // border.
            borderColorDrawable.SetPadding(20, 10, 10, 10);

            platformBorderColorDrawable = borderColorDrawable;
            // This replaces the whole background, including the default Android underline.
            handler.PlatformView.SetBackground(platformBorderColorDrawable);
        }

        #endregion

        /// <summary>
        /// Overriden platform view and Xamarin Control, so customize the entry control.
        /// </summary>
        /// <param name="platformView"></param>
        protected override void ConnectHandler(AppCompatEditText platformView)
        {
            base.ConnectHandler(platformView);
            if (this.borderEntry != null)
            {
                // Text color is also set at connect here; later changes go through the
                // chained entry mapper.
                platformView.SetTextColor(this.borderEntry.TextColor.ToAndroid());
            }
        }
    }
}
