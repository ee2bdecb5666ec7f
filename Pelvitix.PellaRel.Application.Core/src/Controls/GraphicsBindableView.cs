/*
 * Exposes chart inputs as bindable properties on a MAUI GraphicsView, so XAML or code can bind
 * them, and relays each change to the view's drawable. Every property follows the same path.
 * SetValue stores the value and MAUI raises the property's static change callback. The callback
 * checks that both the view and its Drawable have the expected types, copies the new value onto
 * the drawable's property of the same name, and calls Invalidate so the canvas is redrawn. The
 * drawable holds the state used for painting, so it must be assigned before bound values arrive. A
 * change raised while Drawable is missing or of another type stays only in the bindable store and
 * is not replayed later by this class.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Pelvitix.PellaRel.Domain.PatientEngagement.MyVitalsContext.Model;
using System.Collections.Generic;

namespace Pelvitix.PellaRel.Application.Core.Controls
{
    /// <summary>
    /// BindableView Graph Chart
    /// </summary>
    public class GraphicsBindableView : GraphicsView
    {
        #region SymptomJournalExists
        /// <summary>
        /// Registered OneWay, so updates travel only from the binding source into the view. The
        /// default is null, and the callback runs only when a value different from the current one
        /// is set. Mutating the same list in place therefore never reaches the drawable and never
        /// requests a redraw.
        /// </summary>
        public static readonly BindableProperty SymptomJournalExistProperty = BindableProperty.Create(nameof(SymptomJournalExist),
                                        typeof(List<bool>), typeof(GraphicsBindableView), default(List<bool>), BindingMode.OneWay, null, SymptomJournalExistPropertyChanged);

        /// <summary>
        /// SymptomJournalExist
        /// </summary>
        public List<bool> SymptomJournalExist
        {
            // Reads from the bindable store, not the drawable, so it returns the last value set
            // even if that value was never forwarded because no GraphicsDrawableView was attached.
            get { return (List<bool>)GetValue(SymptomJournalExistProperty); }
            set { SetValue(SymptomJournalExistProperty, value); }
        }

        /// <summary>
        /// SymptomJournalExist Property ChaneInfo
        /// </summary>
        /// <param name="bindable"></param>
        /// <param name="oldValue"></param>
        /// <param name="newValue"></param>
        static void SymptomJournalExistPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            // The callback is static and shared by every instance, so the target view comes from
            // the bindable argument. The as-cast yields null instead of throwing for any other
            // BindableObject, and the callback then does nothing.
            var bindingview = bindable as GraphicsBindableView;
            if (bindingview is not null)
            {
                // Drawable may be null or a different IDrawable. In either case this change is
                // never applied for painting, which is why the drawable has to be in place before
                // values are bound.
                var BindingViewGraph = bindingview.Drawable as GraphicsDrawableView;
                if (BindingViewGraph is not null)
                {
                    // The cast only narrows object back to the declared list type. A null list
                    // passes through as null.
                    BindingViewGraph.SymptomJournalExist = (List<bool>)newValue;
                    // Invalidate follows the assignment so the redraw it requests sees the new
                    // value. Each property change requests its own redraw, so setting several
                    // properties one after another requests several.
                    bindingview.Invalidate();
                }
            }
        }
        #endregion

        #region GraphBounds
        /// <summary>
        /// Each later region repeats the same shape: a static BindableProperty registered OneWay
        /// with a change callback, a property wrapper over GetValue and SetValue, and a callback
        /// that forwards to the drawable and invalidates.
        /// </summary>
        public static readonly BindableProperty GraphBoundsProperty = BindableProperty.Create(nameof(GraphBounds),
                                         typeof(ChartBounds), typeof(GraphicsBindableView), default(ChartBounds), BindingMode.OneWay, null, GraphBoundsPropertyChanged);

        /// <summary>
        /// Graph Bounds 
        /// </summary>
        public ChartBounds GraphBounds
        {
            // The getter casts the stored object back to ChartBounds, so it yields whatever the
            // binding last supplied, or the registered default if nothing was set.
            get { return (ChartBounds)GetValue(GraphBoundsProperty); }
            set { SetValue(GraphBoundsProperty, value); }
        }

        /// <summary>
        /// GraphBounds PropertyChangedInfo
        /// </summary>
        /// <param name="bindable"></param>
        /// <param name="oldValue"></param>
        /// <param name="newValue"></param>
        static void GraphBoundsPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var bindingview = bindable as GraphicsBindableView;
            if (bindingview is not null)
            {
                // Same two-step type check as the other callbacks: if either cast fails, the new
                // bounds are stored on the view but the drawable keeps its previous bounds.
                var BindingViewGraph = bindingview.Drawable as GraphicsDrawableView;
                if (BindingViewGraph is not null)
                {
                    // The bounds reach the drawable exactly as bound. This class does not compare
                    // them with the plot data or clamp them.
                    BindingViewGraph.GraphBounds = (ChartBounds)newValue;
                    bindingview.Invalidate();
                }
            }
        }

        #endregion

        #region FirstGraphPlotData
        /// <summary>
        /// The first series is its own property, so it can be replaced without touching the second
        /// series, and each replacement causes one forward and one redraw request.
        /// </summary>
        public static readonly BindableProperty FirstGraphPlotDataProperty = BindableProperty.Create(nameof(FirstGraphPlotData),
                                          typeof(List<GraphPointData>), typeof(GraphicsBindableView), default(List<GraphPointData>), BindingMode.OneWay, null, FirstGraphPlotDataPropertyChanged);

        /// <summary>
        /// FirstGraphPlotData in GraphPointData
        /// </summary>
        public List<GraphPointData> FirstGraphPlotData
        {
            get { return (List<GraphPointData>)GetValue(FirstGraphPlotDataProperty); }
            set { SetValue(FirstGraphPlotDataProperty, value); }
        }

        /// <summary>
        /// FirstGraphPlotData PropertyChangedInfo
        /// </summary>
        /// <param name="bindable"></param>
        /// <param name="oldValue"></param>
        /// <param name="newValue"></param>
        static void FirstGraphPlotDataPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var bindingview = bindable as GraphicsBindableView;
            if (bindingview is not null)
            {
                // If no GraphicsDrawableView is attached at the moment this list changes, the
                // drawable never receives it, even if one is attached afterwards.
                var BindingViewGraph = bindingview.Drawable as GraphicsDrawableView;
                if (BindingViewGraph is not null)
                {
                    // Only assigning a different list instance triggers this line. Adding points
                    // to the bound list without reassigning it raises no callback here, so no
                    // redraw is requested.
                    BindingViewGraph.FirstGraphPlotData = (List<GraphPointData>)newValue;
                    bindingview.Invalidate();
                }
            }
        }

        #endregion

        #region SecondGraphPlotData
        /// <summary>
        /// Stored and forwarded on its own, independent of SecondGraphPlotEnabled. This class does
        /// not tie the two together, so either can change without the other.
        /// </summary>
        public static readonly BindableProperty SecondGraphPlotDataProperty = BindableProperty.Create(nameof(SecondGraphPlotData),
                                          typeof(List<GraphPointData>), typeof(GraphicsBindableView), default(List<GraphPointData>), BindingMode.OneWay, null, SecondGraphPlotDataPropertyChanged);

        /// <summary>
        /// SecondGraphPlotData in GraphPointData
        /// </summary>
        public List<GraphPointData> SecondGraphPlotData
        {
            get { return (List<GraphPointData>)GetValue(SecondGraphPlotDataProperty); }
            set { SetValue(SecondGraphPlotDataProperty, value); }
        }
        /// <summary>
        /// SecondGraphPlotData PropertyChangedInfo
        /// </summary>
        /// <param name="bindable"></param>
        /// <param name="oldValue"></param>
        /// <param name="newValue"></param>
        static void SecondGraphPlotDataPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var bindingview = bindable as GraphicsBindableView;
            if (bindingview is not null)
            {
                // Without a GraphicsDrawableView the second series is kept only in the bindable
                // store.
                var BindingViewGraph = bindingview.Drawable as GraphicsDrawableView;
                if (BindingViewGraph is not null)
                {
                    // A null list is forwarded as null, then a redraw is requested.
                    BindingViewGraph.SecondGraphPlotData = (List<GraphPointData>)newValue;
                    bindingview.Invalidate();
                }
            }
        }

        #endregion

        #region XAxisInterval
        /// <summary>
        /// Holds a list of strings that the summary ties to vertical lines. The callback forwards
        /// them untouched and does no parsing or counting here.
        /// </summary>
        public static readonly BindableProperty XAxisMinorsProperty = BindableProperty.Create(nameof(XAxisMinors),
                                  typeof(List<string>), typeof(GraphicsBindableView), default(List<string>), BindingMode.OneWay, null, XAxisMinorsPropertyChanged);

        /// <summary>
        /// XAxisMinors to be used for vertical line 
        /// </summary>
        public List<string> XAxisMinors
        {
            get { return (List<string>)GetValue(XAxisMinorsProperty); }
            set { SetValue(XAxisMinorsProperty, value); }
        }

        /// <summary>
        /// XAxisMinors PropertyChangedInfo
        /// </summary>
        /// <param name="bindable"></param>
        /// <param name="oldValue"></param>
        /// <param name="newValue"></param>
        static void XAxisMinorsPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var bindingview = bindable as GraphicsBindableView;
            if (bindingview is not null)
            {
                // The same guard as every callback: forwarding happens only when the view's
                // Drawable is a GraphicsDrawableView.
                var BindingViewGraph = bindingview.Drawable as GraphicsDrawableView;
                if (BindingViewGraph is not null)
                {
                    // Replacing the list with a new instance is what pushes new x-axis entries to
                    // the drawable. Editing the existing list does not.
                    BindingViewGraph.XAxisMinors = (List<string>)newValue;
                    bindingview.Invalidate();
                }
            }
        }

        #endregion

        #region FontName
        /// <summary>
        /// Registered with a null default. The font name is not validated here, so a null or
        /// unknown name reaches the drawable unchanged.
        /// </summary>
        public static readonly BindableProperty FontNameProperty = BindableProperty.Create(nameof(FontName),
                                  typeof(string), typeof(GraphicsBindableView), default(string), BindingMode.OneWay, null, FontNamePropertyChanged);

        /// <summary>
        /// FontName
        /// </summary>
        public string FontName
        {
            get { return (string)GetValue(FontNameProperty); }
            set { SetValue(FontNameProperty, value); }
        }

        /// <summary>
        /// FontName PropertyChangedInfo
        /// </summary>
        /// <param name="bindable"></param>
        /// <param name="oldValue"></param>
        /// <param name="newValue"></param>
        static void FontNamePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var bindingview = bindable as GraphicsBindableView;
            if (bindingview is not null)
            {
                // Changing the font only affects painting once the drawable is attached and the
                // name differs from the stored one.
                var BindingViewGraph = bindingview.Drawable as GraphicsDrawableView;
                if (BindingViewGraph is not null)
                {
                    // The string is copied by reference to the drawable, then a redraw is
                    // requested so text is measured and drawn with the new name.
                    BindingViewGraph.FontName = (string)newValue;
                    bindingview.Invalidate();
                }
            }
        }

        #endregion

        #region YAxisMinors
        /// <summary>
        /// The y-axis counterpart of XAxisMinors, wired identically and also forwarded without
        /// parsing.
        /// </summary>
        public static readonly BindableProperty YAxisMinorsProperty = BindableProperty.Create(nameof(YAxisMinors),
                                  typeof(List<string>), typeof(GraphicsBindableView), default(List<string>), BindingMode.OneWay, null, YAxisMinorsPropertyChanged);

        /// <summary>
        /// YAxisMinors
        /// </summary>
        public List<string> YAxisMinors
        {
            get { return (List<string>)GetValue(YAxisMinorsProperty); }
            set { SetValue(YAxisMinorsProperty, value); }
        }

        /// <summary>
        /// YAxisMinors PropertyChangedInfo
        /// </summary>
        /// <param name="bindable"></param>
        /// <param name="oldValue"></param>
        /// <param name="newValue"></param>
        static void YAxisMinorsPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var bindingview = bindable as GraphicsBindableView;
            if (bindingview is not null)
            {
                // A y-axis change made before the drawable is attached is kept only on the view.
                var BindingViewGraph = bindingview.Drawable as GraphicsDrawableView;
                if (BindingViewGraph is not null)
                {
                    // Forwarded as the given list, including null.
                    BindingViewGraph.YAxisMinors = (List<string>)newValue;
                    bindingview.Invalidate();
                }
            }
        }
        #endregion

        #region AnnotationEnabled
        /// <summary>
        /// A bool switch forwarded to the drawable's AnnotationEnabled. The callback unboxes
        /// newValue directly to bool.
        /// </summary>
        public static readonly BindableProperty AnnotationEnabledProperty = BindableProperty.Create(nameof(AnnotationEnabled),
                                        typeof(bool), typeof(GraphicsBindableView), null, BindingMode.OneWay, null, AnnotationEnabledPropertyChanged);

        /// <summary>
        /// AnnotationEnabled
        /// </summary>
        public bool AnnotationEnabled
        {
            get { return (bool)GetValue(AnnotationEnabledProperty); }
            set { SetValue(AnnotationEnabledProperty, value); }
        }

        /// <summary>
        /// AnnotationEnabled PropertyChangedInfo
        /// </summary>
        /// <param name="bindable"></param>
        /// <param name="oldValue"></param>
        /// <param name="newValue"></param>
        static void AnnotationEnabledPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var bindingview = bindable as GraphicsBindableView;
            if (bindingview is not null)
            {
                var BindingViewGraph = bindingview.Drawable as GraphicsDrawableView;
                if (BindingViewGraph is not null)
                {
                    // The flag is copied as is. Turning it on or off does not alter any data list
                    // held by the view.
                    BindingViewGraph.AnnotationEnabled = (bool)newValue;
                    bindingview.Invalidate();
                }
            }
        }

        #endregion

        #region GridHeight
        /// <summary>
        /// A float forwarded to the drawable's GridHeight. No range check is applied, so zero or
        /// negative heights reach it unchanged.
        /// </summary>
        public static readonly BindableProperty GridHeightProperty = BindableProperty.Create(nameof(GridHeight),
                                     typeof(float), typeof(GraphicsBindableView), null, BindingMode.OneWay, null, GridHeightPropertyChanged);

        /// <summary>
        /// GridHeight
        /// </summary>
        public float GridHeight
        {
            get { return (float)GetValue(GridHeightProperty); }
            set { SetValue(GridHeightProperty, value); }
        }

        /// <summary>
        /// GridHeight PropertyChangedInfo
        /// </summary>
        /// <param name="bindable"></param>
        /// <param name="oldValue"></param>
        /// <param name="newValue"></param>
        static void GridHeightPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var bindingview = bindable as GraphicsBindableView;
            if (bindingview is not null)
            {
                var BindingViewGraph = bindingview.Drawable as GraphicsDrawableView;
                if (BindingViewGraph is not null)
                {
                    // newValue is unboxed directly to float before assignment, and the redraw
                    // request follows.
                    BindingViewGraph.GridHeight = (float)newValue;
                    bindingview.Invalidate();
                }
            }
        }
        #endregion

        #region AverageValue
        /// <summary>
        /// The average is supplied by the binding source. This class does not compute it from
        /// FirstGraphPlotData or SecondGraphPlotData.
        /// </summary>
        public static readonly BindableProperty AverageValueProperty = BindableProperty.Create(nameof(AverageValue),
                                     typeof(float), typeof(GraphicsBindableView), null, BindingMode.OneWay, null, AverageValuePropertyChanged);

        /// <summary>
        /// AverageValue
        /// </summary>
        public float AverageValue
        {
            get { return (float)GetValue(AverageValueProperty); }
            set { SetValue(AverageValueProperty, value); }
        }

        /// <summary>
        /// AverageValue PropertyChangedInfo
        /// </summary>
        /// <param name="bindable"></param>
        /// <param name="oldValue"></param>
        /// <param name="newValue"></param>
        static void AverageValuePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var bindingview = bindable as GraphicsBindableView;
            if (bindingview is not null)
            {
                var BindingViewGraph = bindingview.Drawable as GraphicsDrawableView;
                if (BindingViewGraph is not null)
                {
                    // Forwarded unchanged. For example, a bound value of 4.5 becomes the
                    // drawable's AverageValue of 4.5, followed by one redraw request.
                    BindingViewGraph.AverageValue = (float)newValue;
                    bindingview.Invalidate();
                }
            }
        }
        #endregion

        #region SecondGraphPlotEnabled
        /// <summary>
        /// The toggle is forwarded separately from the second series data, so the list can be bound
        /// while this flag is false and the other way round.
        /// </summary>
        public static readonly BindableProperty SecondGraphPlotEnabledProperty = BindableProperty.Create(nameof(SecondGraphPlotEnabled),
                                        typeof(bool), typeof(GraphicsBindableView), null, BindingMode.OneWay, null, SecondGraphPlotEnabledPropertyChanged);

        /// <summary>
        /// SecondGraphPlotEnabled
        /// </summary>
        public bool SecondGraphPlotEnabled
        {
            get { return (bool)GetValue(SecondGraphPlotEnabledProperty); }
            set { SetValue(SecondGraphPlotEnabledProperty, value); }
        }

        /// <summary>
        /// SecondGraphPlotEnabled PropertyChangedInfo
        /// </summary>
        /// <param name="bindable"></param>
        /// <param name="oldValue"></param>
        /// <param name="newValue"></param>
        static void SecondGraphPlotEnabledPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var bindingview = bindable as GraphicsBindableView;
            if (bindingview is not null)
            {
                var BindingViewGraph = bindingview.Drawable as GraphicsDrawableView;
                if (BindingViewGraph is not null)
                {
                    // The drawable receives the flag as is. Whether and how the second series is
                    // painted is decided there, not in this class.
                    BindingViewGraph.SecondGraphPlotEnabled = (bool)newValue;
                    bindingview.Invalidate();
                }
            }
        }
        #endregion

        #region LargerString
        /// <summary>
        /// A string forwarded to the drawable's LargerString, following the same OneWay pattern
        /// with a null default.
        /// </summary>
        public static readonly BindableProperty LargerStringProperty = BindableProperty.Create(nameof(LargerString),
                                           typeof(string), typeof(GraphicsBindableView), default(string), BindingMode.OneWay, null, LargerStringPropertyChanged);

        /// <summary>
        /// LargerString
        /// </summary>
        public string LargerString
        {
            get { return (string)GetValue(LargerStringProperty); }
            set { SetValue(LargerStringProperty, value); }
        }

        /// <summary>
        /// LargerString PropertyChangedInfo
        /// </summary>
        /// <param name="bindable"></param>
        /// <param name="oldValue"></param>
        /// <param name="newValue"></param>
        static void LargerStringPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var bindingview = bindable as GraphicsBindableView;
            if (bindingview is not null)
            {
                var BindingViewGraph = bindingview.Drawable as GraphicsDrawableView;
                if (BindingViewGraph is not null)
                {
                    // A null string is passed through as null, and the final Invalidate requests a
                    // repaint with the new text.
                    BindingViewGraph.LargerString = (string)newValue;
                    bindingview.Invalidate();
                }
            }

        }
        #endregion
    }
}
