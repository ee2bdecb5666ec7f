/*
 * Renders a PickerControl as a native NumberPicker whose rows are the ItemsSource strings. On
 * attach, AddPickerControl builds the list and the picker, styles text and dividers, applies
 * SelectedValue and installs the picker. Selection flows both ways: scrolling sets SelectedValue
 * through OnValueChange, and a SelectedValue change moves the wheel through SetSelectedItemTolist.
 * From API 29 styling uses public NumberPicker members; below that it uses reflection on private
 * fields.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Util;
using Android.Widget;
using Java.Lang.Reflect;
using Pelvitix.PellaRel.Application.Core.Controls;
using Pelvitix.PellaRel.Application.Droid.Services;
using Xamarin.Forms.Platform.Android;

namespace Pelvitix.PellaRel.Application.Droid.Renderers
{
    public class PickerControlRenderer : ViewRenderer<PickerControl, NumberPicker>, NumberPicker.IOnValueChangeListener
    {
        /// <summary>
        /// Both fields are set together in AddPickerControl, and picker value i always shows
        /// v_Elements[i].
        /// </summary>
        private NumberPicker v_PickerView;
        private List<string> v_Elements;
        public PickerControlRenderer() : base(PelvitixApplicationAndroid.Instance)
        {
        }
        protected override void OnElementChanged(ElementChangedEventArgs<PickerControl> e)
        {
            base.OnElementChanged(e);

            if (e.NewElement == null)
            {
                return;
            }

            AddPickerControl();
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);

            if (e.PropertyName == PickerControl.SelectedValueProperty.PropertyName)
            {
                if ((v_PickerView != null) && (v_Elements != null))
                {
                    SetSelectedItemTolist();
                }
            }
        }

        private void SetSelectedItemTolist()
        {
            // A value missing from the list makes IndexOf return -1, which is passed to the picker
            // unchanged; a null list gives 0.
            var selectedIndex = v_Elements?.IndexOf(Element.SelectedValue, 0) ?? 0;
            if (v_PickerView != null)
            {
                v_PickerView.Value = selectedIndex;
            }
        }

        private void AddPickerControl()
        {
            // Every ItemsSource item must be a string, or Cast throws.
            v_Elements = Element.ItemsSource.Cast<string>().ToList();
            // Three items give the range 0 to 2; an empty list gives 0 to 0 with no displayed
            // values.
            v_PickerView = new NumberPicker(PelvitixApplicationAndroid.Instance)
            {
                MinValue = 0,
                MaxValue = Math.Max(0, (v_Elements?.Count ?? 0) - 1)
            };
            if (v_PickerView != null)
            {
                v_PickerView.SetDisplayedValues(v_Elements?.Count > 0 ? v_Elements.ToArray() : null);
                v_PickerView.SetOnValueChangedListener(this);
            }

            // The size is passed as Px and multiplied by density inside
            // SetNumberPickerTextColorAndSize, so it acts like a density-independent size.
            SetNumberPickerTextColorAndSize(v_PickerView, Element.TextColor.ToAndroid() ,ComplexUnitType.Px, Element.FontName, Element.FontSize, TypefaceStyle.Normal);

            // The application resource dictionary must hold a CharcoalGray Color, or the indexer
            // throws.
            var charcoalGray = (Xamarin.Forms.Color)Xamarin.Forms.Application.Current.Resources["CharcoalGray"];
            SetDividerColor(v_PickerView, charcoalGray.ToAndroid());
            SetDividerHeight(v_PickerView);

            if (Element.SelectedValue != null)
            {
                SetSelectedItemTolist();
            }

            SetNativeControl(v_PickerView);
        }

        /// <summary>
        /// Styles the first child whose exact type is EditText, then the private wheel paint, and
        /// returns true. It returns false when no such child exists or every attempt threw, and
        /// failures are only logged.
        /// </summary>
        private static bool SetFontForPickerOnAndroidNineAndLower(NumberPicker numberPicker, Android.Graphics.Color color, ComplexUnitType complexUnitType, string fontName, double textSize, TypefaceStyle style)
        {
            var count = numberPicker.ChildCount;
            for (var i = 0; i < count; i++)
            {
                var child = numberPicker.GetChildAt(i);
                if (child?.GetType() == typeof(EditText))
                {
                    try
                    {
                        var editText = (EditText)child;
                        editText.SetTextSize(complexUnitType, (float)textSize);
                        var fontTypeface = Typeface.Create(fontName, style);
                        editText.SetTypeface(fontTypeface, style);
                        editText.SetTextColor(color);
                        setFontForNumberPicker(numberPicker, color, complexUnitType, textSize, fontTypeface);
                        return true;
                    }
                    catch (Exception ex)
                    {
                        Log.Warn("setNumberPickerTextColor", ex.Message);
                    }
                }
            }

            return false;
        }

        private static void setFontForNumberPicker(NumberPicker numberPicker, Android.Graphics.Color color, ComplexUnitType complexUnitType, double textSize, Typeface fontTypeface)
        {
            // Setting the private mSelectorWheelPaint makes the scrolling rows match the centre
            // EditText. ApplyDimension converts the size to pixels, and Px leaves it unchanged.
            Java.Lang.Reflect.Field[] pickerFields = numberPicker.Class.GetDeclaredFields();
            foreach (Field pf in pickerFields)
            {
                if (pf.Name.Equals("mSelectorWheelPaint"))
                {
                    pf.Accessible = true;

                    Paint? paint = (Paint?)pf.Get(numberPicker);
                    if (paint == null)
                    {
                        break;
                    }
                    paint.TextSize = TypedValue.ApplyDimension(complexUnitType, (float)textSize, numberPicker.Resources?.DisplayMetrics);
                    paint.Color = color;
                    paint.SetTypeface(fontTypeface);
                    break;
                }
            }
        }

        /// <summary>
        /// From API 29 NumberPicker exposes TextSize in pixels and SetTextColor publicly; font name
        /// and style are not applied on this path.
        /// </summary>
        private static bool SetFontForPickerOnAndroidTen(NumberPicker numberPicker, Android.Graphics.Color color, double textSize)
        {
            numberPicker.TextSize = (float)textSize;
            numberPicker.SetTextColor(color);
            return true;
        }

        public static bool SetNumberPickerTextColorAndSize(NumberPicker numberPicker, Android.Graphics.Color color, ComplexUnitType complexUnitType, string fontName, double textSize, TypefaceStyle style)
        {
            // For example, a FontSize of 16 at density 2.625 becomes 42 pixels.
            var density = Android.App.Application.Context.Resources.DisplayMetrics.Density;
            textSize*= density;
            if ((int)Build.VERSION.SdkInt < 29)
            {
                return SetFontForPickerOnAndroidNineAndLower(numberPicker, color, complexUnitType, fontName, textSize, style);
            }
            else
            {
                return SetFontForPickerOnAndroidTen(numberPicker, color, textSize);
            }
        }

        public static void SetDividerColor(NumberPicker picker, Android.Graphics.Color color)
        {
            // Replaces the private mSelectionDivider drawable with a solid colour. If the field is
            // absent, nothing changes.
            var pfs = picker.Class.GetDeclaredFields();
            foreach (var pf in pfs)
            {
                if (pf.Name.Equals("mSelectionDivider"))
                {
                    pf.Accessible = true;
                    try
                    {
                        var colorDrawable = new ColorDrawable(color);
                        pf.Set(picker, colorDrawable);
                    }
                    catch (Exception ex)
                    {
                        Log.Warn("SetDividerColor", ex.Message);
                    }
                    break;
                }
            }
        }

        public static void SetDividerHeight(NumberPicker picker)
        {
            // Both branches set a 1-pixel divider: reflection below API 29, the public property
            // from 29 on.
            if ((int)Build.VERSION.SdkInt < 29)
            {
                var pfs = picker.Class.GetDeclaredFields();
                foreach (var pf in pfs)
                {
                    if (pf.Name.Equals("mSelectionDividerHeight"))
                    {
                        pf.Accessible = true;
                        try
                        {
                            pf.Set(picker, 1);
                        }
                        catch (Exception ex)
                        {
                            Log.Warn("SetDividerHeight", ex.Message);
                        }
                        break;
                    }
                }
            }
            else
            {
                picker.SelectionDividerHeight = 1;
            }
        }

        /// <summary>
        /// newVal is a list index, and setting SelectedValue leads SetSelectedItemTolist to write
        /// the same index back to the picker.
        /// </summary>
        public void OnValueChange(NumberPicker picker, int oldVal, int newVal)
        {
            if(v_Elements != null)
            Element.SelectedValue = v_Elements[newVal];
        }
    }
}
