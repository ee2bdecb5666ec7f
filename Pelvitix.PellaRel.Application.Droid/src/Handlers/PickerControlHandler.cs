/*
 * Maps the shared PickerControl onto an Android NumberPicker. All setup happens in ConnectHandler:
 * it loads the string items as displayed values, writes each scrolled value back to SelectedValue,
 * styles the text and divider, then moves to the initial selection. From Android 10 (Q) onward,
 * text size, colour and divider height use public NumberPicker APIs. Before that, text styling
 * goes through SetFontForPickerOnAndroidNineAndLower, and the divider height is written into
 * private fields via Java reflection. The divider colour uses reflection on every version, and
 * each reflection step is skipped when its field is not found.
 */
using Android.Graphics;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using Pelvitix.PellaRel.Application.Core.Controls;
using Pelvitix.PellaRel.Application.Droid.Handlers;
using Microsoft.Maui.Controls.Compatibility.Platform.Android;
using Microsoft.Maui.Handlers;
using Java.Lang.Reflect;
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Graphics.Drawables;
using Pelvitix.PellaRel.Application.Core.Controls;
using Pelvitix.PellaRel.Application.Droid.Handlers;
using AndroidUI = Android.Widget.NumberPicker;
using Color = Android.Graphics.Color;
using Font = Android.Graphics.Typeface;
using PickerUI = Pelvitix.PellaRel.Application.Core.Controls.PickerControl;

namespace Pelvitix.PellaRel.Application.Droid.Handlers
{
    public partial class PickerControlHandler : ViewHandler<PickerUI, AndroidUI>
    {
        /// <summary>
        /// The mapper adds nothing beyond ViewMapper, so picker-specific properties are read once
        /// at connect and not re-pushed when they change later.
        /// </summary>
        public PickerControlHandler() : base(PropertyMapper)
        {
        }

        private static readonly PropertyMapper<PickerUI, PickerControlHandler> PropertyMapper =
               new PropertyMapper<PickerUI, PickerControlHandler>(ViewMapper);

        protected override AndroidUI CreatePlatformView() => new AndroidUI(Context);
        protected override void ConnectHandler(AndroidUI platformView)
        {
            base.ConnectHandler(platformView);
            // ItemsSource must be a List<string>; any other type throws here. An empty list gives
            // MaxValue of 0 and no displayed values.
            var viewItems = (List<string>)VirtualView.ItemsSource;
            platformView.MinValue = 0;
            // For five items the range is 0 to 4, matching the list indices the ValueChanged
            // handler uses.
            platformView.MaxValue = Math.Max(0, viewItems.Count - 1);
            // Blocking descendant focus keeps the picker's internal text field from taking focus,
            // so values are scrolled rather than typed.
            platformView.DescendantFocusability = DescendantFocusability.BlockDescendants;
            platformView.SetOnValueChangedListener(new Listener());
            platformView.ValueChanged += (s, e) =>
            {
                // NewVal indexes ItemsSource as it stands at the time of the change, so the source
                // must still be a List<string> with that many entries.
                VirtualView.SelectedValue = ((List<string>)VirtualView.ItemsSource)[e.NewVal];
            };
            // Passing null rather than an empty array leaves the picker without custom labels.
            platformView.SetDisplayedValues(viewItems.Count > 0 ? viewItems.ToArray() : null);
            // FontSize is passed as a Px unit, but SetNumberPickerTextColorAndSize multiplies it
            // by screen density first.
            SetNumberPickerTextColorAndSize(platformView, VirtualView.TextColor.ToAndroid(), ComplexUnitType.Px,
                VirtualView.FontName, VirtualView.FontSize, TypefaceStyle.Bold);
            // The divider colour changes only when this application resource is a Color; otherwise
            // the platform divider is kept.
            if (Microsoft.Maui.Controls.Application.Current?.Resources["Primary Neutrals/Charcoal Gray"] is Microsoft.Maui.Graphics.Color primaryNeutralsCharcoalGray)
            {
                SetDividerColor(platformView, primaryNeutralsCharcoalGray.ToAndroid());
            }
            SetDividerHeight(platformView);
            var initialValue = VirtualView.SelectedValue;
            if (!string.IsNullOrEmpty(initialValue))
            {
                // The picker position is the item's list index, e.g. "B" in ["A","B","C"] gives
                // Value 1.
                int pos = viewItems.IndexOf(initialValue);
                platformView.Value = pos;
            }
        }

        protected override void DisconnectHandler(AndroidUI platformView)
        {
            platformView.Dispose();
            base.DisconnectHandler(platformView);
        }

        /// <summary>
        /// Reads the private mSelectorWheelPaint field by reflection and sets its size (converted
        /// by ApplyDimension), colour and typeface. Nothing happens when the field is absent or is
        /// not a Paint.
        /// </summary>
        private static void setFontForNumberPicker(AndroidUI numberPicker, Android.Graphics.Color color, ComplexUnitType complexUnitType, double textSize, Font fontTypeface)
        {
            var selectorWheelPaintField = numberPicker.Class.GetDeclaredFields().FirstOrDefault(x => x.Name.Equals("mSelectorWheelPaint"));
            if (selectorWheelPaintField != null)
            {
                selectorWheelPaintField.Accessible = true;
                if (selectorWheelPaintField.Get(numberPicker) is Android.Graphics.Paint selectorWheelPaint)
                {
                    selectorWheelPaint.TextSize = TypedValue.ApplyDimension(complexUnitType, (float)textSize, numberPicker.Resources?.DisplayMetrics);
                    selectorWheelPaint.Color = color;
                    selectorWheelPaint.SetTypeface(fontTypeface);
                }
            }
        }

        public static bool SetNumberPickerTextColorAndSize(AndroidUI numberPicker, Color color, ComplexUnitType complexUnitType, string fontName, double textSize, TypefaceStyle style)
        {
            // Converts dp to pixels, e.g. 16 at density 2.75 becomes 44 px, which both branches
            // then receive.
            var density = Android.App.Application.Context.Resources.DisplayMetrics.Density;
            textSize = textSize * density;
            if (Build.VERSION.SdkInt < BuildVersionCodes.Q)
            {
                return SetFontForPickerOnAndroidNineAndLower(numberPicker, color, complexUnitType, fontName, textSize, style);
            }
            else
            {
                return SetFontForPickerOnAndroidTen(numberPicker, color, textSize);
            }
        }

        /// <summary>
        /// Uses the NumberPicker text API added in Android 10, which takes a pixel size; this path
        /// always reports success.
        /// </summary>
        private static bool SetFontForPickerOnAndroidTen(AndroidUI numberPicker, Color color, double textSize)
        {
            numberPicker.TextSize = (float)textSize;
            numberPicker.SetTextColor(color);
            return true;
        }


        public static void SetDividerColor(NumberPicker picker, Color color)
        {
            // The private mSelectionDivider drawable is replaced with a solid ColorDrawable. A
            // failed write is logged under the tag "SetDividerColor" and not rethrown.
            var dividerField = picker.Class.GetDeclaredFields().FirstOrDefault(x => x.Name.Equals("mSelectionDivider"));
            if (dividerField != null)
            {
                dividerField.Accessible = true;
                try
                {
                    var colorDrawable = new ColorDrawable(color);
                    dividerField.Set(picker, colorDrawable);
                }
                catch (Exception exception)
                {
                    Log.Warn("SetDividerColor", exception.Message);
                }
            }
        }
        public static void SetDividerHeight(NumberPicker picker)
        {
            // Both branches make the divider 1 pixel high: before Q by writing the private field
            // through reflection, from Q onward through the public property.
            if (Build.VERSION.SdkInt < BuildVersionCodes.Q)
            {
                var dividerField = picker.Class.GetDeclaredFields().FirstOrDefault(x => x.Name.Equals("mSelectionDividerHeight"));
                if (dividerField != null)
                {
                    dividerField.Accessible = true;
                    {
                        try
                        {
                            dividerField.Set(picker, 1);
                        }
                        catch (Exception exception)
                        {
                            Log.Warn("SetDividerHeight", exception.Message);
                        }
                    }
                }
            }
            else
            {
                picker.SelectionDividerHeight = 1;
            }
        }
    }
}
