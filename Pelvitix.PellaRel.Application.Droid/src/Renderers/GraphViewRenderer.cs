/*
 * Draws a line chart for a Xamarin.Forms GraphView onto an Android canvas by overriding the box
 * renderer's OnDraw. Each draw first copies the element's properties into a fresh GraphData
 * snapshot and a set of fields, then computes the plot rectangle from the canvas size. It then
 * paints axes, tick labels, optional horizontal grid lines, a dashed average line and up to two
 * point series, with sizes in pixels scaled by display density. One linear transform with an
 * inverted Y axis maps data to pixels; it also places the value labels and the red callout
 * bubbles, whose sides are chosen from the neighbouring points and the plot edges. In a separate
 * mode the view draws only a row of icons for entries flagged true in the symptom journal list,
 * and property changes cause a redraw only after one draw has completed.
 */
using Android.Content;
using Android.Graphics;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using System;
using System.ComponentModel;
using System.Collections.Generic;
using Pelvitix.PellaRel.Domain.PatientEngagement.MyVitalsContext.Model;
using Pelvitix.PellaRel.Application.Core.Localization;
using Pelvitix.PellaRel.Application.Core.Controls;
using Pelvitix.PellaRel.Application.Droid.Services;

namespace Pelvitix.PellaRel.Application.Droid.Renderers
{
    /// <summary>
    /// Fields below hold state that OnDraw sets up on each pass and that the drawing helpers then
    /// read, so the helpers only work correctly when called from within OnDraw after
    /// CalculateGraphBound.
    /// </summary>
    public class GraphViewRenderer : BoxRenderer
    {
        /// <summary>
        /// Length in raw pixels of each X-axis tick, drawn downward from the baseline; unlike most
        /// sizes here it is not multiplied by density.
        /// </summary>
        private const int MinorAxisWidth = 5;
        /// <summary>
        /// Length in raw pixels of each Y-axis tick, drawn leftward from the plot's left edge; also
        /// not density-scaled.
        /// </summary>
        private const int MinorAxisHeight = 5;
        /// <summary>
        /// These widths and radii are in dp and are multiplied by v_Density where used; LineWidth
        /// is set on the paint of the inner white circle of each point marker.
        /// </summary>
        private const int LineWidth = 1;
        private const int AverageLineWidth = 2;
        /// <summary>
        /// Thickness of the segments joining neighbouring data points, 6 px at density 2.
        /// </summary>
        private const int JoinLineWidth = 3;
        /// <summary>
        /// Outer marker radius; DrawGraphPoint covers its center with a 3 dp white disk, leaving a
        /// 2 dp ring in the series color.
        /// </summary>
        private const int pointRadius = 5;
        private const int CircleWidth = 2;
        /// <summary>
        /// Label text size in dp; every label multiplies it by v_Density, giving 24 px at density
        /// 2.
        /// </summary>
        private readonly float FontSize = 12;
        /// <summary>
        /// Read from the application's resource dictionary when the type is initialized, so
        /// Application.Current and the NavyBlue, InteractiveCobaltBlue and LightGray keys must
        /// exist before the renderer is first used, and each entry must be a Color for the cast to
        /// succeed.
        /// </summary>
        private static Xamarin.Forms.Color XamarinColorNavyBlue = (Xamarin.Forms.Color)(Xamarin.Forms.Application.Current.Resources["NavyBlue"]);
        private static Xamarin.Forms.Color XamarinColorInteractiveCobaltBlue = (Xamarin.Forms.Color)(Xamarin.Forms.Application.Current.Resources["InteractiveCobaltBlue"]);
        private static Xamarin.Forms.Color XamarinColorLightGray = (Xamarin.Forms.Color)(Xamarin.Forms.Application.Current.Resources["LightGray"]);
        /// <summary>
        /// Android copies of the colors used for axis labels (navy) and the average label (cobalt);
        /// the light gray stays a Xamarin color and is converted where it is used.
        /// </summary>
        private static readonly Android.Graphics.Color NavyBlue = XamarinColorNavyBlue.ToAndroid();
        private static readonly Android.Graphics.Color InteractiveCobaltBlue = XamarinColorInteractiveCobaltBlue.ToAndroid();

        /// <summary>
        /// Plot rectangle in canvas pixels, recomputed on every OnDraw by CalculateGraphBound; X
        /// and Y are its left and top edges, and every axis, tick, label and data position derives
        /// from it.
        /// </summary>
        private Rectangle v_GraphDrawArea;

        /// <summary>
        /// Gap in pixels between a data point and its value label; the initial 7 is replaced by 7
        /// dp (7 × density) at the start of each draw, before any annotation placement reads it.
        /// </summary>
        private float v_GapInPointAndText = 7f;

        /// <summary>
        /// Snapshot of the element's ranges, axis labels and series, rebuilt by InitializeGraphData
        /// on every draw; null until a draw has run with an element attached.
        /// </summary>
        private GraphData v_Data;

        /// <summary>
        /// Position of the previous X-axis tick, shared between DrawXAxisMinors and
        /// DrawXAxisMinorAxisWithText so month-view labels can be centered between two ticks;
        /// DrawXAxisMinors sets it before and after each tick call.
        /// </summary>
        private PointF v_PreviousXPoint;

        /// <summary>
        /// Screen density from the display metrics, refreshed each draw; it multiplies every dp
        /// size in this class.
        /// </summary>
        private float v_Density;

        /// <summary>
        /// When true, OnDraw draws only the symptom journal icons and CalculateGraphBound keeps the
        /// full canvas height.
        /// </summary>
        private bool v_ImageDisplayOnXAxis;

        /// <summary>
        /// When true, the Y axis line and all tick marks are left out; the X baseline, labels, grid
        /// lines and data are still drawn.
        /// </summary>
        private bool v_IsActivityEnabled;

        /// <summary>
        /// One flag per slot along the X axis; an icon is drawn for each true entry, while false
        /// entries still take up their slot.
        /// </summary>
        private List<bool> v_SymptomJournalData;

        private Android.Graphics.Color v_FirstDataColor;

        private Android.Graphics.Color v_SecondDataColor;

        /// <summary>
        /// Set once OnDraw passes its size and data checks; until then property changes do not
        /// invalidate the view.
        /// </summary>
        private bool v_InitialDrawCompleted;

        /// <summary>
        /// Font asset path passed to Typeface.CreateFromAsset, taken from the element's FontName up
        /// to its first '#'.
        /// </summary>
        private string v_FontName;

        /// <summary>
        /// Sample text whose measured width widens the left margin, the area where the
        /// right-aligned Y-axis labels are drawn; null or empty falls back to a fixed 15% margin.
        /// </summary>
        private string v_LargerString;

        /// <summary>
        /// BoxRenderer's constructor takes an Android Context, and
        /// PelvitixApplicationAndroid.Instance is passed for it.
        /// </summary>
        public GraphViewRenderer() : base(PelvitixApplicationAndroid.Instance)
        {
        }

        /// <summary>
        /// Copies every GraphView property that the drawing code reads into v_Data and the v_
        /// fields, so a single draw works from one consistent snapshot. OnDraw calls it first; with
        /// no element it returns and leaves the previous snapshot in place.
        /// </summary>
        private void InitializeGraphData()
        {
            if (Element == null)
            {
                return;
            }
            // A new GraphData is created on each call, so nothing from the previous draw carries
            // over into the new one.
            v_Data = new GraphData();
            // GraphBounds supplies both ranges: Left and Right become the X range, Bottom becomes
            // the lower Y range and Top the upper Y range.
            v_Data.XAxisLowerRange = ((GraphView)Element).GraphBounds.Left;
            v_Data.XAxisUpperRange = ((GraphView)Element).GraphBounds.Right;
            v_Data.XAxisMinors = ((GraphView)Element).XAxisMinors;
            v_Data.YAxisLowerRange = ((GraphView)Element).GraphBounds.Bottom;
            v_Data.YAxisUpperRange = ((GraphView)Element).GraphBounds.Top;
            v_Data.YAxisMinors = ((GraphView)Element).YAxisMinors;
            v_Data.FirstData = ((GraphView)Element).FirstGraphPlotData;
            v_FirstDataColor = ((GraphView)Element).FirstGraphPlotColor.ToAndroid();
            // The single AnnotationEnabled property switches the value labels for both series at
            // once.
            v_Data.FirstAnnotationEnabled = ((GraphView)Element).AnnotationEnabled;
            v_Data.SecondDataEnabled = ((GraphView)Element).SecondGraphPlotEnabled;
            v_Data.SecondData = ((GraphView)Element).SecondGraphPlotData;
            v_SecondDataColor = ((GraphView)Element).SecondGraphPlotColor.ToAndroid();
            v_Data.SecondAnnotationEnabled = ((GraphView)Element).AnnotationEnabled;
            v_Data.IsMonthView = ((GraphView)Element).IsMonthViewEnabled;
            v_Data.AverageValue = ((GraphView)Element).AverageValue;
            v_Data.GridHeight = ((GraphView)Element).GridHeight;
            v_ImageDisplayOnXAxis = ((GraphView)Element).ImageDisplayOnXAxis;
            v_SymptomJournalData = ((GraphView)Element).SymptomJournalExist;
            v_IsActivityEnabled = ((GraphView)Element).IsActivityEnabled;
            v_LargerString = ((GraphView)Element).LargerString;
            // FontName is expected to be non-null, since IndexOf is called on it. Only the text
            // before the first '#' is kept, so "fonts/A.ttf#A" becomes "fonts/A.ttf"; a name
            // without '#' is used whole.
            string fontName = ((GraphView)Element).FontName;
            int indexOfSplit = fontName.IndexOf('#');
            v_FontName = indexOfSplit >= 0 ? fontName.Substring(0, indexOfSplit) : fontName;
        }

        /// <summary>
        /// Redraws when one of the listed GraphView properties changes. The new values are not
        /// copied here, because OnDraw calls InitializeGraphData and re-reads them all. Properties
        /// outside this list, such as GraphBounds, LargerString or ImageDisplayOnXAxis, take effect
        /// only at the next draw that happens for another reason.
        /// </summary>
        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
            if (e.PropertyName == GraphView.XAxisMinorsProperty.PropertyName ||
                e.PropertyName == GraphView.YAxisMinorsProperty.PropertyName ||
                e.PropertyName == GraphView.FirstGraphPlotDataProperty.PropertyName ||
                e.PropertyName == GraphView.FirstGraphPlotColorProperty.PropertyName ||
                e.PropertyName == GraphView.AnnotationEnabledProperty.PropertyName ||
                e.PropertyName == GraphView.SecondGraphPlotEnabledProperty.PropertyName ||
                e.PropertyName == GraphView.SecondGraphPlotDataProperty.PropertyName ||
                e.PropertyName == GraphView.SecondGraphPlotColorProperty.PropertyName ||
                e.PropertyName == GraphView.IsMonthViewEnabledProperty.PropertyName ||
                e.PropertyName == GraphView.GridHeightProperty.PropertyName ||
                e.PropertyName == GraphView.AverageValueProperty.PropertyName ||
                e.PropertyName == GraphView.IsActivityEnabledProperty.PropertyName ||
                e.PropertyName == GraphView.SymptomJournalExistProperty.PropertyName ||
                e.PropertyName == GraphView.FontNameProperty.PropertyName)
            {

                // Before a first complete draw no layout exists yet, and the pending first draw
                // will read the new values anyway.
                if (v_InitialDrawCompleted)
                {
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// Draws the icon row used when ImageDisplayOnXAxis is set. The plot width is split into
        /// equal slots, one per flag, with the same slot-width formula that DrawXAxisMinors uses,
        /// and an icon is drawn into each slot whose flag is true.
        /// </summary>
        private void DisplaySymptomJournalImage(Canvas canvas)
        {
            Paint paintSymptom = new Paint();
            paintSymptom.SetStyle(Paint.Style.Stroke);
            // List<bool>.Find returns the first true entry, or false when there is none, so this
            // returns when the list is null, empty or all false.
            if (v_SymptomJournalData == null || v_SymptomJournalData.Count <= 0 || !v_SymptomJournalData.Find(xx => (xx == true)))
            {
                return;
            }
            float width;
            // imageXPos holds the plot's width, not its right edge.
            float imageXPos = (float)v_GraphDrawArea.Width;
            float imageYIndex;
            // Slot width: in month view a 31st of the width is held back and the rest is divided
            // by the count; otherwise the width is divided by count + 1. Width 800 with 7 flags
            // outside month view gives 100 px slots.
            if (v_Data != null && v_Data.IsMonthView)
            {
                double minXAxis = v_GraphDrawArea.Width / 31;
                width = (float)(imageXPos - minXAxis) / v_SymptomJournalData.Count;
            }
            else
            {
                width = imageXPos / (v_SymptomJournalData.Count + 1);
            }
            // imageYIndex is the left edge of the current slot along X, starting at the plot's
            // left edge; it advances by one slot per flag whether or not an icon is drawn.
            imageYIndex = (float)v_GraphDrawArea.X;
            foreach (bool item in v_SymptomJournalData)
            {
                float dataPointPos;
                // Outside month view the icon's left edge sits 2/3 of a slot into the slot; in
                // month view, or when v_Data is null, it sits 1/3 in. With 100 px slots and a left
                // edge of 150, the first icon starts at about 216.7.
                if (v_Data != null && !v_Data.IsMonthView)
                {
                    dataPointPos = imageYIndex + width / 1.5f;
                }
                else
                {
                    dataPointPos = imageYIndex + width / 3;
                }
                // Icons are drawn from the plot's top edge, which is 0 in this mode because
                // CalculateGraphBound keeps the full height.
                float textYPos = (float)v_GraphDrawArea.Y;
                imageYIndex = imageYIndex + width;
                if (item)
                {
                    DrawBitmapOnCanvas(canvas, dataPointPos, textYPos, paintSymptom);
                }
            }
        }

        /// <summary>
        /// Decodes the annotation_icon drawable, scales it to 21 × 22 dp (42 × 44 px at density 2)
        /// and draws it with its top-left corner at (x, y). The drawable is decoded again for every
        /// icon, and a null decode or scale skips drawing.
        /// </summary>
        private void DrawBitmapOnCanvas(Canvas canvas, float x, float y, Paint paint)
        {
            Bitmap bitmap = BitmapFactory.DecodeResource(Resources, Resource.Drawable.annotation_icon);
            if (bitmap != null)
            {
                Bitmap scaledBitmapImage = Bitmap.CreateScaledBitmap(bitmap, (int)(21 * v_Density), (int)(22 * v_Density), true);
                if (scaledBitmapImage != null)
                {
                    canvas.DrawBitmap(scaledBitmapImage, x, y, paint);
                }
            }
        }

        /// <summary>
        /// Layers are painted in order: axes, grid and average line, then series segments, point
        /// markers and labels, so each later layer covers the earlier ones.
        /// </summary>
        protected override void OnDraw(Canvas canvas)
        {
            base.OnDraw(canvas);
            // The snapshot is refreshed before any checks, so v_Data is current even when the
            // early returns below skip drawing.
            InitializeGraphData();
            if (Element == null)
            {
                return;
            }
            // Nothing is drawn until the element has a positive size and the snapshot exists.
            if (Element.Bounds.Width <= 0 || Element.Bounds.Height <= 0 || v_Data == null || canvas == null)
            {
                return;
            }
            // Marked before drawing, so later property changes in OnElementPropertyChanged trigger
            // a redraw.
            v_InitialDrawCompleted = true;
            // Density must be read before CalculateGraphBound, because measuring v_LargerString in
            // GetTextBound multiplies the font size by it.
            v_Density = Resources.DisplayMetrics.Density;
            v_GapInPointAndText = 7f * v_Density;
            CalculateGraphBound(canvas, Element.Bounds);
            // Icon mode replaces the whole chart; no axes or data are drawn.
            if (v_ImageDisplayOnXAxis)
            {
                DisplaySymptomJournalImage(canvas);
                return;
            }
            DrawXAxis(canvas, v_Data.XAxisMinors);
            // With no Y labels, only the X baseline and its ticks and labels are drawn; grid,
            // average and series are skipped.
            if (v_Data.YAxisMinors.Count == 0)
            {
                return;
            }
            DrawYAxis(canvas, v_Data.YAxisMinors);
            // Any nonzero GridHeight draws horizontal grid lines; zero skips them.
            if (Math.Abs(v_Data.GridHeight) > 0)
            {
                DrawXAxisGridLine(canvas, v_Data.XAxisLowerRange, v_Data.XAxisUpperRange, v_Data.YAxisLowerRange, v_Data.YAxisUpperRange, v_Data.GridHeight);
            }
            // Only a positive average gets a dashed line, drawn in the first series' color with
            // the localized "average_text" label.
            if (v_Data.AverageValue > 0)
            {
                DrawAverageLineAndText(canvas, ((float)v_Data.AverageValue), v_FirstDataColor, TranslateExtensionForViewModel.Localize("average_text"));
            }
            // The first series is always drawn; the second, when enabled, is drawn after it and so
            // lies on top.
            DrawGraphPointsAndLines(canvas, v_Data.FirstData.ToArray(), v_FirstDataColor, v_Data.FirstAnnotationEnabled);
            if (v_Data.SecondDataEnabled)
            {
                DrawGraphPointsAndLines(canvas, v_Data.SecondData.ToArray(), v_SecondDataColor, v_Data.SecondAnnotationEnabled);
            }
        }
        /// <summary>
        /// Sets v_GraphDrawArea from the canvas size. A Xamarin.Forms Rectangle takes x, y, width
        /// and height, so xHigh and yHigh serve as width and height. Without v_LargerString the
        /// left margin is 15% and the width 80% of the canvas, using truncating integer
        /// percentages: canvas width 1000 gives X 150 and width 800, ending at 950.
        /// </summary>
        public void CalculateGraphBound(Canvas canvas, Rectangle bounds)
        {
            double xLow;
            double xHigh;
            if (v_LargerString == null || v_LargerString == string.Empty)
            {
                xLow = (canvas.Width * 15) / 100;
                xHigh = canvas.Width - (canvas.Width * 20) / 100;
            }
            else
            {
                // With a sample string the left margin is 5% plus the string's width and a further
                // 5% is left on the right. Canvas width 1000 and a 60 px string give X 110 and
                // width 840, so the right edge again ends at 950.
                Rect rect = GetTextBound(v_LargerString);
                xLow = (canvas.Width * 5) / 100 + rect.Width();
                xHigh = canvas.Width - xLow - (canvas.Width * 5) / 100;
            }

            double yLow = 0;
            double yHigh = canvas.Height;

            // Chart mode keeps 5% above the plot and makes it 80% tall, leaving 15% below for X
            // labels; canvas height 500 gives Y 25, height 400 and bottom 425. Icon mode uses the
            // full height from 0.
            if (!v_ImageDisplayOnXAxis)
            {
                yLow = (canvas.Height * 5) / 100;
                yHigh = canvas.Height - (canvas.Height * 20) / 100;
            }

            v_GraphDrawArea = new Rectangle(xLow, yLow, xHigh, yHigh);
        }

        /// <summary>
        /// Maps a data point linearly into the plot. The lower X range goes to the left edge and
        /// the upper X range to the right edge, while the lower Y range goes to the bottom edge and
        /// the upper Y range to the top, since canvas Y grows downward. With a plot at X 150, Y 50,
        /// width 800 and height 400, an X range of 0–7 and a Y range of 0–100, the point (3.5, 25)
        /// maps to (550, 350). Equal lower and upper bounds make the scale infinite or NaN.
        /// </summary>
        public PointF TransformUserPointToDevicePoint(Canvas canvas, GraphPointData gp, float LowerXRange, float UpperXRange, float LowerYRange, float UpperYRange)
        {
            double graphAreaXScale = v_GraphDrawArea.Width / (UpperXRange - LowerXRange);
            double graphAreaYScale = -(v_GraphDrawArea.Height / (UpperYRange - LowerYRange));
            double xPos = v_GraphDrawArea.X + (graphAreaXScale) * (gp.X - LowerXRange);
            double yPos = v_GraphDrawArea.Y + v_GraphDrawArea.Height + (graphAreaYScale) * (gp.Y - LowerYRange);
            return new PointF((float)xPos, (float)yPos);
        }

        /// <summary>
        /// Draws one line of text with its own paint. The alignment decides whether textPositon is
        /// the text's left end, center or right end, and its Y is the baseline. Null text or a null
        /// position draws nothing, and the typeface is loaded from the v_FontName asset on every
        /// call.
        /// </summary>
        private void DrawText(Canvas canvas, PointF textPositon, Paint.Align textAlign, float fontSize, string text, Android.Graphics.Color textColor)
        {
            Paint paint = new Paint();
            paint.SetStyle(Paint.Style.Fill);
            paint.StrokeWidth = v_Density * 1f;
            paint.Color = textColor;
            paint.TextAlign = textAlign;
            Typeface typeface = Typeface.CreateFromAsset(Context?.Assets, v_FontName);

            paint.SetTypeface(typeface);
            paint.TextSize = fontSize;
            if (text != null && textPositon != null)
            {
                canvas.DrawText(text, textPositon.X, textPositon.Y, paint);
            }
        }


        /// <summary>
        /// Draws the light gray X baseline, 1 dp thick, along the plot's bottom edge, then its
        /// ticks and labels. Unlike the Y axis, the baseline is drawn in activity mode too.
        /// </summary>
        private void DrawXAxis(Canvas canvas, List<string> xAxisTexts)
        {
            Paint paint = new Paint();
            paint.SetStyle(Paint.Style.Stroke);
            paint.StrokeWidth = 1f * v_Density;
            paint.Color = Android.Graphics.Color.LightGray;
            float startX = (float)v_GraphDrawArea.X;
            float startY = (float)(v_GraphDrawArea.Y + v_GraphDrawArea.Height);
            float endX = (float)(v_GraphDrawArea.X + v_GraphDrawArea.Width);
            float endY = (float)(v_GraphDrawArea.Y + v_GraphDrawArea.Height);
            canvas.DrawLine(startX, startY, endX, endY, paint);
            DrawXAxisMinors(canvas, xAxisTexts);
        }

        /// <summary>
        /// Draws the Y axis along the plot's left edge, except in activity mode, then its ticks and
        /// labels, which are drawn in both modes.
        /// </summary>
        private void DrawYAxis(Canvas canvas, List<string> yAxisTexts)
        {
            Paint paint = new Paint();
            paint.SetStyle(Paint.Style.Stroke);
            paint.StrokeWidth = v_Density * 1f;
            paint.Color = Android.Graphics.Color.LightGray;
            float startX = (float)v_GraphDrawArea.X;
            float startY = (float)(v_GraphDrawArea.Y + v_GraphDrawArea.Height);
            float endX = (float)(v_GraphDrawArea.X);
            float endY = (float)(v_GraphDrawArea.Y);
            if (!v_IsActivityEnabled)
            {
                canvas.DrawLine(startX, startY, endX, endY, paint);
            }
            DrawYAxisMinors(canvas, yAxisTexts);
        }

        /// <summary>
        /// Lays out the X ticks and labels in equal slots along the baseline. A label-less tick
        /// marks the left edge first. Outside month view each label is centered under its own tick
        /// and one more label-less tick follows the last label: 7 labels over width 800 give 100 px
        /// slots, labelled ticks at X+100 through X+700 and a closing tick at X+800. In month view
        /// each label is centered between its tick and the one before it, and each labelled tick
        /// also gets a vertical grid line.
        /// </summary>
        private void DrawXAxisMinors(Canvas canvas, List<string> xAxisTexts)
        {
            v_PreviousXPoint = new PointF(0, 0);
            float width;
            if (v_Data != null && v_Data.IsMonthView)
            {
                double minXAxis = v_GraphDrawArea.Width / 31;
                width = (float)(v_GraphDrawArea.Width - minXAxis) / xAxisTexts.Count;
            }
            else
            {
                width = (float)v_GraphDrawArea.Width / (xAxisTexts.Count + 1);
            }
            // The first, label-less tick sits 1 px right of the plot edge; storing it in
            // v_PreviousXPoint afterwards lets the first month-view label center between it and
            // the first labelled tick.
            PointF halfMonthTextPoint = new PointF((float)v_GraphDrawArea.X + 1, (float)(v_GraphDrawArea.Y + v_GraphDrawArea.Height));
            v_PreviousXPoint = new PointF(0, 0);
            DrawXAxisMinorAxisWithText(canvas, halfMonthTextPoint, false, null);
            v_PreviousXPoint = new PointF(halfMonthTextPoint.X, halfMonthTextPoint.Y);
            // All labels share one baseline, set by the tallest label, so labels of different
            // heights still line up.
            float maxTextHeight = 0;
            foreach (string text in xAxisTexts)
            {
                maxTextHeight = Math.Max(maxTextHeight, GetTextBound(text).Height());
            }
            // ypos accumulates the X offset of the next tick from the plot's left edge.
            float ypos = 0;
            foreach (string text in xAxisTexts)
            {
                ypos += width;
                PointF linepoint = new PointF((float)(v_GraphDrawArea.X + ypos), (float)(v_GraphDrawArea.Y + v_GraphDrawArea.Height));
                DrawXAxisMinorAxisWithText(canvas, linepoint, true, text, maxTextHeight);
                v_PreviousXPoint = new PointF(linepoint.X, linepoint.Y);
            }
            // Outside month view one slot is left after the last label and closed by a trailing
            // tick; with count + 1 slots, this tick lands exactly on the plot's right edge.
            if (v_Data != null && !v_Data.IsMonthView)
            {
                ypos += width;
                PointF daymarkerlineMarker = new PointF((float)(v_GraphDrawArea.X + ypos), (float)(v_GraphDrawArea.Y + v_GraphDrawArea.Height));
                DrawXAxisMinorAxisWithText(canvas, daymarkerlineMarker, false, null);
            }
        }

        /// <summary>
        /// Draws one X tick downward from startpoint and, when isDrawText is set, its label.
        /// Label-less calls return right after the tick, so they never draw text or grid lines. The
        /// label baseline is 3 px below the tick's end plus textHeight, so passing the tallest
        /// label height aligns all labels.
        /// </summary>
        private void DrawXAxisMinorAxisWithText(Canvas canvas, PointF startpoint, bool isDrawText, string text, float textHeight = 0)
        {
            Paint paint = new Paint();
            paint.SetStyle(Paint.Style.Fill);
            paint.StrokeWidth = v_Density * 1f;
            paint.Color = Android.Graphics.Color.DarkGray;
            PointF endpoint = new PointF(startpoint.X, startpoint.Y + MinorAxisWidth);
            if (!v_IsActivityEnabled)
            {
                canvas.DrawLine(startpoint.X, startpoint.Y, endpoint.X, endpoint.Y, paint);
            }
            if (!isDrawText)
            {
                return;
            }
            float fontSize = (float)(v_Density * FontSize);
            Typeface typeface1 = Typeface.CreateFromAsset(Context?.Assets, v_FontName);
            paint.SetTypeface(typeface1);
            paint.TextSize = fontSize;
            // Outside month view the label is centered on the tick itself.
            if (v_Data != null && !v_Data.IsMonthView)
            {
                PointF textPointF = new PointF(endpoint.X, endpoint.Y + 3f + textHeight);
                DrawText(canvas, textPointF, Paint.Align.Center, fontSize, text, NavyBlue);
            }
            else
            {
                if (v_PreviousXPoint == null)
                {
                    return;
                }
                // In month view the label is centered midway between the previous tick and this
                // one, and a previous X of exactly 0 suppresses it. A previous tick at 151 and
                // this tick at 344.5 put the label's center at about 247.8.
                if (Math.Abs(v_PreviousXPoint.X) > 0)
                {
                    PointF textPointF = new PointF(endpoint.X - (endpoint.X - v_PreviousXPoint.X) / 2, endpoint.Y + 3f + textHeight);
                    DrawText(canvas, textPointF, Paint.Align.Center, fontSize, text, NavyBlue);
                }
                // The vertical grid line runs at this tick's X, from the plot's bottom to its top,
                // and only when Y labels exist; x works out to startpoint.X.
                if (v_Data != null && v_Data.YAxisMinors.Count > 0)
                {
                    paint.SetStyle(Paint.Style.Stroke);
                    paint.StrokeWidth = v_Density * 1f;
                    paint.Color = XamarinColorLightGray.ToAndroid();
                    float topY = (float)v_GraphDrawArea.Y;
                    float x = v_PreviousXPoint.X + (startpoint.X - v_PreviousXPoint.X);
                    float bottomY = (float)(v_GraphDrawArea.Y + v_GraphDrawArea.Height);
                    canvas.DrawLine(x, bottomY, x, topY, paint);
                }
            }
        }
        /// <summary>
        /// Spreads the Y labels evenly from the bottom edge to the top edge, with the first label
        /// at the bottom. Height 400 with 5 labels gives steps of 100, so the labels sit 1, 101,
        /// 201, 301 and 401 px above the bottom edge, the last one 1 px above the top edge. With a
        /// single label the step divides by zero, but only that label is placed, 1 px above the
        /// bottom.
        /// </summary>
        private void DrawYAxisMinors(Canvas canvas, List<string> yAxisTexts)
        {
            float heightIncreament = (float)v_GraphDrawArea.Height / (yAxisTexts.Count - 1);
            float heightPosition = 1;
            foreach (string text in yAxisTexts)
            {
                PointF textPoint = new PointF((float)v_GraphDrawArea.X, (float)(v_GraphDrawArea.Y + v_GraphDrawArea.Height) - heightPosition);
                heightPosition = heightPosition + heightIncreament;
                DrawYAxisMinorAxisWithText(canvas, textPoint, text);
            }
        }

        /// <summary>
        /// Draws a Y tick MinorAxisHeight px to the left of startpoint and the label right-aligned
        /// 10 px further left. Adding half the text height to the baseline, less 1 px, centers the
        /// glyphs vertically on the tick. The text must be non-null, because its length is read.
        /// </summary>
        private void DrawYAxisMinorAxisWithText(Canvas canvas, PointF startpoint, string text)
        {
            Paint paint = new Paint();
            paint.SetStyle(Paint.Style.Fill);
            paint.StrokeWidth = v_Density * 1f;
            paint.Color = Android.Graphics.Color.DarkGray;
            PointF endpoint = new PointF(startpoint.X - MinorAxisHeight, startpoint.Y);
            if (!v_IsActivityEnabled)
            {
                canvas.DrawLine(startpoint.X, startpoint.Y, endpoint.X, endpoint.Y, paint);
            }
            float fontSize = (float)(v_Density * FontSize);
            Typeface typeface = Typeface.CreateFromAsset(Context?.Assets, v_FontName);
            paint.SetTypeface(typeface);
            paint.TextSize = fontSize;
            Rect textBounds = new Rect();
            paint.GetTextBounds(text, 0, text.Length, textBounds);
            PointF textPoint = new PointF(endpoint.X - 10, (float)(endpoint.Y + textBounds.Height() / 2d - 1));
            DrawText(canvas, textPoint, Paint.Align.Right, fontSize, text, NavyBlue);
        }

        //Average line
        private void DrawAverageLineAndText(Canvas canvas, float AverageValue, Android.Graphics.Color color, string AvgText)
        {
            // Draws a dashed horizontal line at AverageValue, with its label to the left. The line
            // runs from data X 0, not from XAxisLowerRange, to XAxisUpperRange; the two starts
            // coincide only when the lower range is 0.
            if (v_Data == null)
            {
                return;
            }
            Paint paint = new Paint();
            paint.SetStyle(Paint.Style.Fill);
            paint.StrokeWidth = (AverageLineWidth * v_Density);
            paint.Color = color;
            GraphPointData dataStartPoint = new GraphPointData(0, AverageValue);
            GraphPointData dataEndPoint = new GraphPointData(v_Data.XAxisUpperRange, AverageValue);
            PointF p1 = TransformUserPointToDevicePoint(canvas, dataStartPoint, v_Data.XAxisLowerRange, v_Data.XAxisUpperRange, v_Data.YAxisLowerRange, v_Data.YAxisUpperRange);
            PointF p2 = TransformUserPointToDevicePoint(canvas, dataEndPoint, v_Data.XAxisLowerRange, v_Data.XAxisUpperRange, v_Data.YAxisLowerRange, v_Data.YAxisUpperRange);
            // Dashes are 20 dp long and start every 25 dp, leaving 5 dp gaps, and a dash that
            // would pass the end is dropped rather than shortened. At density 2, from X 150 to
            // 950, the dashes start at 150, 200 and so on up to 900, 16 in all, with the last
            // ending at 940.
            float linePoint = p1.X;
            while (linePoint < p2.X)
            {
                float x0 = linePoint;
                float y0 = p1.Y;
                float x1 = linePoint + 20 * v_Density; //line width
                float y1 = p2.Y;
                if (x1 > p2.X)
                {
                    break;
                }
                canvas.DrawLine(x0, y0, x1, y1, paint);
                linePoint += 25 * v_Density; //Space between line
            }

            Typeface typeface = Typeface.CreateFromAsset(Context?.Assets, v_FontName);

            paint.SetTypeface(typeface);
            paint.TextSize = (float)(v_Density * FontSize);
            Rect textBounds = new Rect();
            paint.GetTextBounds(AvgText, 0, AvgText.Length, textBounds);
            // The label is right-aligned 10 dp left of the line's start, with its baseline on the
            // line, and it uses the cobalt color rather than the line color.
            PointF textPoint = new PointF(p1.X - (10 * v_Density), p1.Y);
            DrawText(canvas, textPoint, Paint.Align.Right, (float)(v_Density * FontSize), AvgText, InteractiveCobaltBlue);
        }

        /// <summary>
        /// Maps a series to device points and joins neighbours with JoinLineWidth dp segments. It
        /// then draws point markers and, outside month view, labels. An empty array draws nothing,
        /// and a single point gets a marker but no segment. Points are joined in array order, so
        /// that order alone shapes the polyline.
        /// </summary>
        private void DrawGraphPointsAndLines(Canvas canvas, GraphPointData[] allGraphPoints, Android.Graphics.Color color, bool IsDisplayText)
        {
            if (v_Data == null)
            {
                return;
            }
            Paint paint = new Paint();
            paint.SetStyle(Paint.Style.Stroke);
            paint.StrokeWidth = (JoinLineWidth * v_Density);
            paint.Color = color;
            // pointArea keeps the device points in array order, so segment i joins points i and i
            // + 1.
            PointF[] pointArea = new PointF[allGraphPoints.Length];
            int i = 0;
            foreach (GraphPointData gp in allGraphPoints)
            {
                PointF p = TransformUserPointToDevicePoint(canvas, gp, v_Data.XAxisLowerRange, v_Data.XAxisUpperRange, v_Data.YAxisLowerRange, v_Data.YAxisUpperRange);
                pointArea[i++] = p;
            }
            i = 0;
            for (; i < pointArea.Length - 1; ++i)
            {
                PointF p1 = pointArea[i];
                PointF p2 = pointArea[i + 1];
                canvas.DrawLine(p1.X, p1.Y, p2.X, p2.Y, paint);
            }
            i = 0;
            // Markers come after all segments, so every segment end is covered by a marker.
            for (; i < pointArea.Length; ++i)
            {
                DrawGraphPoint(canvas, pointArea[i], color);
            }
            // Month view shows no value labels and no variance bubbles.
            if (!v_Data.IsMonthView)
            {
                DrawAnnotations(canvas, allGraphPoints, color, IsDisplayText);
            }

        }

        /// <summary>
        /// Draws a marker as two filled circles: a 5 dp disk in the series color, then a 3 dp white
        /// disk on top, leaving a 2 dp colored ring. At density 2 the radii are 10 and 6 px.
        /// </summary>
        private void DrawGraphPoint(Canvas canvas, PointF currentPoint, Android.Graphics.Color color)
        {
            Paint paint = new Paint();
            paint.SetStyle(Paint.Style.Fill);
            paint.StrokeWidth = (CircleWidth * v_Density);
            paint.Color = color;
            canvas.DrawCircle(currentPoint.X, currentPoint.Y, (pointRadius * v_Density), paint);
            paint.StrokeWidth = (LineWidth * v_Density);
            paint.Color = Android.Graphics.Color.White;
            canvas.DrawCircle(currentPoint.X, currentPoint.Y, (3 * v_Density), paint);
        }

        /// <summary>
        /// Draws light gray horizontal lines, 0.5 dp thick, at each gridSize step above
        /// LowerYRange, up to and including UpperYRange. With a range of 0–100 and gridSize 25, the
        /// lines fall at 25, 50, 75 and 100; no line is drawn at the lower bound, where the X
        /// baseline already runs.
        /// </summary>
        private void DrawXAxisGridLine(Canvas canvas, float LowerXRange, float UpperXRange, float LowerYRange, float UpperYRange, float gridSize)
        {
            Paint paint = new Paint();
            paint.SetStyle(Paint.Style.Stroke);
            paint.StrokeWidth = v_Density * 0.5f;
            paint.Color = Android.Graphics.Color.LightGray;
            float yIndex = (LowerYRange) + gridSize;
            while (yIndex <= (UpperYRange))
            {
                GraphPointData dataStartPoint = new GraphPointData(LowerXRange, yIndex);
                GraphPointData dataEndPoint = new GraphPointData(UpperXRange, yIndex);
                PointF startPoint = TransformUserPointToDevicePoint(canvas, dataStartPoint, LowerXRange, UpperXRange, LowerYRange, UpperYRange);
                PointF endPoint = TransformUserPointToDevicePoint(canvas, dataEndPoint, LowerXRange, UpperXRange, LowerYRange, UpperYRange);
                yIndex = (yIndex) + gridSize;
                canvas.DrawLine(startPoint.X, startPoint.Y, endPoint.X, endPoint.Y, paint);
            }
            // In month view a line at the upper bound is always added, even when the loop has
            // already drawn one there.
            if (v_Data != null && v_Data.IsMonthView == true)
            {
                GraphPointData dataStartPoint = new GraphPointData(LowerXRange, (UpperYRange));
                GraphPointData dataEndPoint = new GraphPointData(UpperXRange, UpperYRange);
                PointF startPoint = TransformUserPointToDevicePoint(canvas, dataStartPoint, LowerXRange, UpperXRange, LowerYRange, UpperYRange);
                PointF endPoint = TransformUserPointToDevicePoint(canvas, dataEndPoint, LowerXRange, UpperXRange, LowerYRange, UpperYRange);
                canvas.DrawLine(startPoint.X, startPoint.Y, endPoint.X, endPoint.Y, paint);
            }
        }

        /// <summary>
        /// Measures text with the same font and the same 12 dp size the labels use, and returns its
        /// bounding box in pixels. Null text gives an empty Rect, with width and height 0. The
        /// result feeds margins, label offsets and boundary checks, and it depends on v_Density
        /// already being set.
        /// </summary>
        private Rect GetTextBound(string text)
        {
            Paint paint = new Paint();
            paint.SetStyle(Paint.Style.FillAndStroke);
            paint.StrokeWidth = v_Density * 1f;
            paint.Color = Android.Graphics.Color.DarkGray;
            Typeface typeface = Typeface.CreateFromAsset(Context?.Assets, v_FontName);
            paint.SetTypeface(typeface);

            paint.TextSize = (float)(v_Density * FontSize);
            Rect textBounds = new Rect();
            if (text != null)
            {
                paint.GetTextBounds(text, 0, text.Length, textBounds);
            }

            return textBounds;
        }
        /// <summary>
        /// Draws a variance bubble: one or two lines of text in textColor on a backgroundColor box.
        /// The box is sized from the wider line and the sum of both line heights, then handed to
        /// the bottom or top drawer. Only the first two entries are laid out, and with more than
        /// two only the first line is drawn.
        /// </summary>
        private void DrawMultipleTextsWithBackground(Canvas canvas, PointF textPositon, AnnotationTextPosition position, float fontSize, string[] texts, Android.Graphics.Color textColor, Android.Graphics.Color backgroundColor)
        {
            Paint paint = new Paint();
            paint.SetStyle(Paint.Style.Fill);
            paint.StrokeWidth = v_Density * 1f;
            paint.Color = textColor;
            paint.TextAlign = Paint.Align.Left;
            Typeface typeface = Typeface.CreateFromAsset(Context?.Assets, v_FontName);
            paint.SetTypeface(typeface);
            paint.TextSize = fontSize;
            // texts must hold at least one entry; DrawAnnotations only calls this with a non-empty
            // array.
            Rect textBound = GetTextBound(texts[0]);
            RectF rect = new RectF();
            rect.Top = 0;
            rect.Left = 0;
            rect.Right = textBound.Width();
            rect.Bottom = textBound.Height();
            if (texts.Length == 2)
            {
                Rect textSecondBound = GetTextBound(texts[1]);
                rect.Right = textSecondBound.Width() > rect.Width() ? textSecondBound.Width() : rect.Width();
                rect.Bottom = rect.Height() + textSecondBound.Height();
            }
            // A null anchor returns after the sizing and before anything is drawn.
            if (textPositon == null)
            {
                return;
            }

            // Only BOTTOM puts the bubble below the point; every other position, NOTEXT included,
            // draws it above.
            if (position == AnnotationTextPosition.BOTTOM)
            {
                DrawBottomRectWithText(canvas, paint, textPositon, texts, backgroundColor, rect, textBound);
            }
            else
            {
                DrawTopRectWithText(canvas, paint, textPositon, texts, backgroundColor, rect, textBound);
            }
        }

        /// <summary>
        /// Builds a rounded callout below the point as one closed path. A pointer tip 7 dp below
        /// the point widens over 5 dp into the box's top edge, 12 dp below the point, and the
        /// corners are quadratic curves of radius 5 dp. The box is rect width + 6 dp wide, centered
        /// on the point, and rect height + 4 dp tall; it is filled with backgroundColor, then
        /// outlined in black at 1 dp.
        /// </summary>
        private void DrawBottomRectWithText(Canvas canvas, Paint paint, PointF textPositon, string[] texts, Android.Graphics.Color backgroundColor, RectF rect, Rect textBound)
        {
            double xPos, yPos;
            Path triangle_path = new Path();
            double rectRadious = 5 * v_Density;
            double points = 2 * v_Density;

            xPos = textPositon.X;
            yPos = textPositon.Y + 5 * v_Density + points;
            triangle_path.MoveTo((float)xPos, (float)yPos);

            xPos = xPos + points;
            yPos = yPos + rectRadious;
            triangle_path.LineTo((float)xPos, (float)yPos);

            xPos = textPositon.X + rect.Width() / 2 - points;
            triangle_path.LineTo((float)xPos, (float)yPos);

            triangle_path.QuadTo((float)xPos + (float)rectRadious, (float)yPos, (float)xPos + (float)rectRadious, (float)yPos + (float)rectRadious);

            xPos = xPos + rectRadious;
            yPos = yPos + rectRadious;
            // The side runs rect height minus 6 dp, which together with the two 5 dp corners makes
            // the box rect height + 4 dp tall.
            yPos = yPos + rect.Height() - 6 * v_Density;
            triangle_path.LineTo((float)xPos, (float)yPos);

            triangle_path.QuadTo((float)xPos, (float)yPos + (float)rectRadious, (float)xPos - (float)rectRadious, (float)yPos + (float)rectRadious);

            yPos = yPos + rectRadious;
            xPos = textPositon.X - rect.Width() / 2 + points;
            triangle_path.LineTo((float)xPos, (float)yPos);

            triangle_path.QuadTo((float)xPos - (float)rectRadious, (float)yPos, (float)xPos - (float)rectRadious, (float)yPos - (float)rectRadious);
            xPos = xPos - rectRadious;
            yPos = yPos - rectRadious;
            yPos = yPos - rect.Height() + 6 * v_Density;
            triangle_path.LineTo((float)xPos, (float)yPos);

            triangle_path.QuadTo((float)xPos, (float)yPos - (float)rectRadious, (float)xPos + (float)rectRadious, (float)yPos - (float)rectRadious);
            yPos = yPos - rectRadious;
            xPos = textPositon.X - points;
            triangle_path.LineTo((float)xPos, (float)yPos);

            triangle_path.Close();

            Paint backgroundPaint = new Paint();
            backgroundPaint.SetStyle(Paint.Style.Fill);
            backgroundPaint.StrokeWidth = v_Density * 1f;
            backgroundPaint.Color = backgroundColor;
            canvas.DrawPath(triangle_path, backgroundPaint);

            backgroundPaint.SetStyle(Paint.Style.Stroke);
            backgroundPaint.StrokeWidth = v_Density * 1f;
            backgroundPaint.Color = Android.Graphics.Color.Black;
            canvas.DrawPath(triangle_path, backgroundPaint);

            // Each line is centered on the point by subtracting half its own width, because the
            // paint is left-aligned. The first baseline is 13 dp plus that line's height below the
            // point, and the second sits its own height below the first.
            PointF TextPoistionPoint = new PointF(textPositon.X - textBound.Width() / 2, textPositon.Y + 13 * v_Density + textBound.Height());
            canvas.DrawText(texts[0], TextPoistionPoint.X, TextPoistionPoint.Y, paint);
            if (texts.Length == 2)
            {
                Rect textSecondBound = GetTextBound(texts[1]);
                PointF TextSecondPoistionPoint = new PointF(textPositon.X - textSecondBound.Width() / 2, textPositon.Y + textBound.Height() + 13 * v_Density + textSecondBound.Height());
                canvas.DrawText(texts[1], TextSecondPoistionPoint.X, TextSecondPoistionPoint.Y, paint);
            }
        }

        /// <summary>
        /// Mirror of DrawBottomRectWithText above the point: the pointer tip is 7 dp above it, the
        /// box's bottom edge 12 dp above it, and the box again measures rect width + 6 dp by rect
        /// height + 4 dp.
        /// </summary>
        private void DrawTopRectWithText(Canvas canvas, Paint paint, PointF textPositon, string[] texts, Android.Graphics.Color backgroundColor, RectF rect, Rect textBoundTop)
        {
            // Height of the second line, or 0 for a single line, so the first baseline is raised
            // just enough to stack both lines.
            Rect textBoundBottom = new Rect();
            if (texts.Length == 2)
            {
                textBoundBottom = GetTextBound(texts[1]);
            }
            double xPos, yPos;

            double radious = 5 * v_Density;
            double points = 2 * v_Density;

            Path triangle_path = new Path();

            xPos = textPositon.X;
            yPos = textPositon.Y - 5 * v_Density - points;
            triangle_path.MoveTo((float)xPos, (float)yPos);

            xPos = xPos - points;
            yPos = yPos - radious;
            triangle_path.LineTo((float)xPos, (float)yPos);

            xPos = textPositon.X - rect.Width() / 2 + points;
            triangle_path.LineTo((float)xPos, (float)yPos);

            triangle_path.QuadTo((float)xPos - (float)radious, (float)yPos, (float)xPos - (float)radious, (float)yPos - (float)radious);
            xPos = xPos - radious;
            yPos = yPos - radious;
            yPos = yPos - rect.Height() + 6 * v_Density;
            triangle_path.LineTo((float)xPos, (float)yPos);

            triangle_path.QuadTo((float)xPos, (float)yPos - (float)radious, (float)xPos + (float)radious, (float)yPos - (float)radious);
            yPos = yPos - radious;

            xPos = textPositon.X + rect.Width() / 2 - points;
            triangle_path.LineTo((float)xPos, (float)yPos);

            triangle_path.QuadTo((float)xPos + (float)radious, (float)yPos, (float)xPos + (float)radious, (float)yPos + (float)radious);

            xPos = xPos + radious;
            yPos = yPos + radious;
            yPos = yPos + rect.Height() - 6 * v_Density;
            triangle_path.LineTo((float)xPos, (float)yPos);

            triangle_path.QuadTo((float)xPos, (float)yPos + (float)radious, (float)xPos - (float)radious, (float)yPos + (float)radious);

            yPos = yPos + radious;
            xPos = textPositon.X + points;
            triangle_path.LineTo((float)xPos, (float)yPos);

            triangle_path.Close();

            Paint backgroundPaint = new Paint();
            backgroundPaint.SetStyle(Paint.Style.Fill);
            backgroundPaint.StrokeWidth = v_Density * 1f;
            backgroundPaint.Color = backgroundColor;
            canvas.DrawPath(triangle_path, backgroundPaint);
            backgroundPaint.SetStyle(Paint.Style.Stroke);
            backgroundPaint.StrokeWidth = v_Density * 1f;
            backgroundPaint.Color = Android.Graphics.Color.Black;
            canvas.DrawPath(triangle_path, backgroundPaint);

            // Lines stack upward from a baseline 14 dp above the point: the second line sits on it
            // and the first is raised by the second line's height, while a single line uses the 14
            // dp baseline directly.
            PointF TextPoistionPoint = new PointF(textPositon.X - textBoundTop.Width() / 2, textPositon.Y - 14 * v_Density - textBoundBottom.Height());
            canvas.DrawText(texts[0], TextPoistionPoint.X, TextPoistionPoint.Y, paint);
            if (texts.Length == 2)
            {
                PointF TextSecondPoistionPoint = new PointF(textPositon.X - textBoundBottom.Width() / 2, textPositon.Y - 14 * v_Density);
                canvas.DrawText(texts[1], TextSecondPoistionPoint.X, TextSecondPoistionPoint.Y, paint);
            }
        }
        /// <summary>
        /// Draws the annotations built by GetAllAnnotations, in list order. Value labels appear
        /// only when IsDisplayText is set, while variance bubbles with text are drawn either way. A
        /// value label is placed at its DrawPoint, and a bubble is anchored at the data point
        /// itself.
        /// </summary>
        private void DrawAnnotations(Canvas canvas, GraphPointData[] allGraphPoints, Android.Graphics.Color color, bool IsDisplayText)
        {
            Annotation[] allAnnnotations = GetAllAnnotations(canvas, allGraphPoints, color);
            foreach (Annotation referenceAnnotation in allAnnnotations)
            {
                if (!referenceAnnotation.IsVariance & IsDisplayText)
                {
                    DrawText(canvas, referenceAnnotation.DrawPoint,
                             referenceAnnotation.TextAlignment,
                             v_Density * FontSize,
                             referenceAnnotation.Text,
                             referenceAnnotation.TextColor);
                }
                else if (referenceAnnotation.VarienceTextArray != null && referenceAnnotation.VarienceTextArray.Length != 0)
                {
                    DrawMultipleTextsWithBackground(canvas,
                                                    referenceAnnotation.Point,
                                                    referenceAnnotation.Position,
                                                    v_Density * FontSize,
                                                    referenceAnnotation.VarienceTextArray,
                                                    referenceAnnotation.TextColor,
                                                    referenceAnnotation.BackgroundColor);
                }
            }
        }
        /// <summary>
        /// Builds a value-label annotation for each data point in order. When the point carries
        /// annotation strings, it also builds a second, white-on-red variance annotation. The side
        /// choices depend on the neighbouring device points: previous is null for the first point
        /// and next is null for the last, which selects the first-point and last-point rules in
        /// FindAnnotationPosition.
        /// </summary>
        private Annotation[] GetAllAnnotations(Canvas canvas, GraphPointData[] allGraphPoints, Android.Graphics.Color textColor)
        {
            List<Annotation> allAnnotations = new List<Annotation>();
            PointF previous = null;
            PointF next = null;
            if (v_Data == null)
            {
                return allAnnotations.ToArray();
            }
            for (int i = 0; i < allGraphPoints.Length; i++)
            {
                GraphPointData gp = allGraphPoints[i];
                // Device positions are recomputed here with the same transform
                // DrawGraphPointsAndLines uses, so the labels line up with the markers.
                PointF point = TransformUserPointToDevicePoint(canvas, gp, v_Data.XAxisLowerRange, v_Data.XAxisUpperRange, v_Data.YAxisLowerRange, v_Data.YAxisUpperRange);
                if (i < allGraphPoints.Length - 1)
                {
                    GraphPointData nextGp = allGraphPoints[i + 1];
                    next = TransformUserPointToDevicePoint(canvas, nextGp, v_Data.XAxisLowerRange, v_Data.XAxisUpperRange, v_Data.YAxisLowerRange, v_Data.YAxisUpperRange);
                }
                else
                {
                    next = null;
                }
                Annotation annotation = new Annotation();
                annotation.Point = point;
                AnnotationTextPosition annotationPositionForMultipleText;
                // One call chooses both sides: the return value places the value label, and the
                // out parameter places the bubble, normally on the opposite side.
                annotation.Position = FindAnnotationPosition(point, previous, next, gp.Y.ToString(), gp.annotationString != null ? gp.annotationString.ToArray() : null, out annotationPositionForMultipleText);
                annotation.Text = gp.Y.ToString();
                annotation.TextColor = textColor;
                annotation.IsVariance = false;
                annotation.BackgroundColor = Android.Graphics.Color.Transparent;
                GetAnnotationPositionAndAlignment(annotation);
                allAnnotations.Add(annotation);
                // The value label is listed before the bubble, so when both are drawn the bubble
                // is painted over the label.
                if (gp.annotationString != null && gp.annotationString.Count > 0)
                {
                    Annotation annotation2 = new Annotation();
                    annotation2.Point = point;
                    annotation2.Position = annotationPositionForMultipleText;
                    annotation2.Text = string.Empty;
                    annotation2.IsVariance = true;
                    annotation2.VarienceTextArray = gp.annotationString.ToArray();
                    annotation2.TextColor = Android.Graphics.Color.White;
                    annotation2.BackgroundColor = Android.Graphics.Color.Red;
                    GetAnnotationPositionAndAlignment(annotation2);
                    allAnnotations.Add(annotation2);
                }
                // previous advances only after both annotations have used the current point.
                previous = point;
            }
            return allAnnotations.ToArray();
        }
        /// <summary>
        /// Returns the side for a variance bubble, opposite the value label. A label on the left or
        /// on any top side pushes the bubble below, and a label on the right or on any bottom side
        /// pushes it above. Any other value, such as NOTEXT, gives NOTEXT.
        /// </summary>
        private AnnotationTextPosition FindVarianceAnnotationPosition(AnnotationTextPosition annotationPosition)
        {
            AnnotationTextPosition position = AnnotationTextPosition.NOTEXT;
            switch (annotationPosition)
            {
                case AnnotationTextPosition.LEFT:
                case AnnotationTextPosition.TOP:
                case AnnotationTextPosition.TOPLEFT:
                case AnnotationTextPosition.TOPRIGHT:
                    position = AnnotationTextPosition.BOTTOM;
                    break;
                case AnnotationTextPosition.RIGHT:
                case AnnotationTextPosition.BOTTOM:
                case AnnotationTextPosition.BOTTOMLEFT:
                case AnnotationTextPosition.BOTTOMRIGHT:
                    position = AnnotationTextPosition.TOP;
                    break;
            }
            return position;
        }
        /// <summary>
        /// Chooses a label side for a point with neighbours on both sides, in device coordinates
        /// where a smaller Y is higher. Rising both into and out of the point gives TOPLEFT, a peak
        /// gives TOP, a trough gives BOTTOM, and falling both in and out gives BOTTOMLEFT; equal Y
        /// counts as rising. The result is then checked against the plot edges.
        /// </summary>
        private AnnotationTextPosition FindAnnotationPositionForIntermediatePoint(PointF current, PointF previous, PointF next, Rect textHeightWidth)
        {
            AnnotationTextPosition position;
            if (previous.Y >= current.Y)
            {
                if (next.Y <= current.Y)
                {
                    position = AnnotationTextPosition.TOPLEFT;
                }
                else
                {
                    position = AnnotationTextPosition.TOP;
                }
            }
            else
            {
                if (next.Y <= current.Y)
                {
                    position = AnnotationTextPosition.BOTTOM;
                }
                else
                {
                    position = AnnotationTextPosition.BOTTOMLEFT;
                }
            }
            position = CheckPositionForBoundary(current, previous, next, textHeightWidth, position);
            return position;
        }

        /// <summary>
        /// Moves a label away from a plot edge it would cross. A bottom-side label whose text
        /// height plus gap passes the bottom edge becomes TOPLEFT when the previous point is
        /// strictly lower on screen and the next is at or above; otherwise it becomes RIGHT. A null
        /// previous makes that comparison false. LEFT and RIGHT pass through unchanged.
        /// </summary>
        private AnnotationTextPosition CheckPositionForBoundary(PointF current, PointF previous, PointF next, Rect textHeightWidth, AnnotationTextPosition position)
        {
            switch (position)
            {
                case AnnotationTextPosition.BOTTOM:
                case AnnotationTextPosition.BOTTOMLEFT:
                case AnnotationTextPosition.BOTTOMRIGHT:
                    if (current.Y + textHeightWidth.Height() + v_GapInPointAndText > v_GraphDrawArea.Bottom)
                    {
                        if (next.Y <= current.Y && previous?.Y > current?.Y)
                        {
                            position = AnnotationTextPosition.TOPLEFT;
                        }
                        else
                        {
                            position = AnnotationTextPosition.RIGHT;
                        }
                    }
                    break;
                case AnnotationTextPosition.TOP:
                case AnnotationTextPosition.TOPLEFT:
                case AnnotationTextPosition.TOPRIGHT:
                    // Top-side labels allow twice the text height plus the gap. With a 20 px
                    // label, a 14 px gap and the top edge at 50, a point at Y 80 gives 26, which
                    // is above the edge, so the label moves to LEFT when the next point is at or
                    // above and to RIGHT otherwise.
                    if (current.Y - (textHeightWidth.Height() * 2) - v_GapInPointAndText < v_GraphDrawArea.Top)
                    {
                        if (next.Y <= current.Y)
                        {
                            position = AnnotationTextPosition.LEFT;
                        }
                        else
                        {
                            position = AnnotationTextPosition.RIGHT;
                        }
                    }
                    break;
            }

            return position;
        }


        /// <summary>
        /// Returns the value label's side and, through annotationPosition, the bubble's side. The
        /// first point gets LEFT, the last uses FindAnnotationPositionForLastPoint, and all others
        /// use the neighbour rule. When a bubble's height, its line heights plus 13 dp, would reach
        /// the top or bottom edge on its side, ChangePositionofAnnotationText swaps both sides. At
        /// density 2, two 20 px lines give 66 px, so a TOP bubble over a point no more than 66 px
        /// below the top edge moves below.
        /// </summary>
        private AnnotationTextPosition FindAnnotationPosition(PointF current, PointF previous, PointF next, string text, string[] annotationTexts, out AnnotationTextPosition annotationPosition)
        {
            AnnotationTextPosition position;
            // The bound of the value text itself drives every edge check for the value label.
            Rect textHeightWidth = GetTextBound(text);
            if (previous == null)
            {
                position = AnnotationTextPosition.LEFT;
            }
            else
            {
                if (next == null)
                {
                    position = FindAnnotationPositionForLastPoint(current, textHeightWidth);
                }
                else
                {
                    position = FindAnnotationPositionForIntermediatePoint(current, previous, next, textHeightWidth);
                }
            }

            annotationPosition = FindVarianceAnnotationPosition(position);

            // The bubble check only runs for points that carry annotation strings; other points
            // keep their neighbour-based sides.
            if (annotationTexts != null && annotationTexts.Length != 0)
            {
                Rect textBound = GetTextBound(annotationTexts[0]);
                double height = textBound.Height();
                if (annotationTexts.Length == 2)
                {
                    Rect textSecondBound = GetTextBound(annotationTexts[1]);
                    height = textBound.Height() + textSecondBound.Height();
                }
                height = height + 13 * v_Density;
                if (annotationPosition == AnnotationTextPosition.TOP && (current?.Y - height <= v_GraphDrawArea.Top))
                {
                    position = ChangePositionofAnnotationText(position, ref annotationPosition, current, textHeightWidth);
                }
                else if (annotationPosition == AnnotationTextPosition.BOTTOM && (current?.Y + height >= v_GraphDrawArea.Bottom))
                {
                    position = ChangePositionofAnnotationText(position, ref annotationPosition, current, textHeightWidth);
                }
            }
            return position;
        }
        /// <summary>
        /// Flips the bubble to the other side and moves the value label out of its way. When the
        /// bubble goes from BOTTOM to TOP, a top-side label moves to BOTTOM, or to LEFT if it would
        /// then cross the bottom edge, and other labels stay. When the bubble goes to BOTTOM,
        /// bottom-side labels flip to the matching top side; then any label, whatever its side,
        /// becomes LEFT when twice its height plus the gap would reach the top edge.
        /// </summary>
        private AnnotationTextPosition ChangePositionofAnnotationText(AnnotationTextPosition Position, ref AnnotationTextPosition annotationPosition, PointF current, Rect textHeightWidth)
        {
            if (annotationPosition == AnnotationTextPosition.BOTTOM)
            {
                annotationPosition = AnnotationTextPosition.TOP;
                if (Position == AnnotationTextPosition.TOP
                   || Position == AnnotationTextPosition.TOPLEFT
                  || Position == AnnotationTextPosition.TOPRIGHT)
                {
                    if (current?.Y + textHeightWidth.Height() + v_GapInPointAndText >= v_GraphDrawArea.Bottom)
                    {
                        Position = AnnotationTextPosition.LEFT;
                    }
                    else
                    {
                        Position = AnnotationTextPosition.BOTTOM;
                    }
                }
            }
            else
            {
                annotationPosition = AnnotationTextPosition.BOTTOM;
                switch (Position)
                {
                    case AnnotationTextPosition.BOTTOM:
                        Position = AnnotationTextPosition.TOP;
                        break;
                    case AnnotationTextPosition.BOTTOMLEFT:
                        Position = AnnotationTextPosition.TOPLEFT;
                        break;
                    case AnnotationTextPosition.BOTTOMRIGHT:
                        Position = AnnotationTextPosition.TOPRIGHT;
                        break;
                }
                if (current?.Y - (textHeightWidth.Height() * 2) - v_GapInPointAndText <= v_GraphDrawArea.Top)
                {
                    Position = AnnotationTextPosition.LEFT;
                }
            }
            return Position;
        }
        /// <summary>
        /// Chooses the last point's label side: RIGHT when the text plus the gap fits before the
        /// plot's right edge, otherwise BOTTOM, or TOP when the text would also pass the bottom
        /// edge. A point at X 930 with a 40 px text, a 14 px gap and the right edge at 950 gives
        /// 984, so the label moves below or above.
        /// </summary>
        private AnnotationTextPosition FindAnnotationPositionForLastPoint(PointF current, Rect textHeightWidth)
        {
            AnnotationTextPosition position = AnnotationTextPosition.RIGHT;
            if (current.X + textHeightWidth.Width() + v_GapInPointAndText > v_GraphDrawArea.Right)
            {
                if (current.Y + textHeightWidth.Height() + v_GapInPointAndText > v_GraphDrawArea.Bottom)
                {
                    position = AnnotationTextPosition.TOP;
                }
                else
                {
                    position = AnnotationTextPosition.BOTTOM;
                }
            }
            return position;
        }
        /// <summary>
        /// Turns a chosen side into the anchor and alignment that DrawText uses, one gap from the
        /// point. LEFT and RIGHT keep the point's Y as the baseline, top sides put the baseline one
        /// gap above, and bottom sides put it the text height plus one gap below, so the whole
        /// glyph clears the point. A null Point, or any other position, leaves DrawPoint unset.
        /// </summary>
        private void GetAnnotationPositionAndAlignment(Annotation annotation)
        {
            if (annotation.Point == null)
            {
                return;
            }
            // Bubble annotations have empty Text, so their bound is zero-sized; DrawAnnotations
            // anchors bubbles at Point rather than DrawPoint.
            Rect textBound = GetTextBound(annotation.Text);
            switch (annotation.Position)
            {
                case AnnotationTextPosition.LEFT:
                    PointF leftPoint = new PointF(annotation.Point.X - v_GapInPointAndText, annotation.Point.Y);
                    annotation.DrawPoint = leftPoint;
                    annotation.TextAlignment = Paint.Align.Right;
                    break;
                case AnnotationTextPosition.TOP:
                    PointF topPoint = new PointF(annotation.Point.X, annotation.Point.Y - v_GapInPointAndText);
                    annotation.DrawPoint = topPoint;
                    annotation.TextAlignment = Paint.Align.Center;
                    break;
                case AnnotationTextPosition.RIGHT:
                    PointF rightPoint = new PointF(annotation.Point.X + v_GapInPointAndText, annotation.Point.Y);
                    annotation.DrawPoint = rightPoint;
                    annotation.TextAlignment = Paint.Align.Left;
                    break;
                case AnnotationTextPosition.BOTTOM:
                    // At density 2, a point at (400, 300) with a 20 px tall label gives the
                    // baseline (400, 334).
                    PointF bottomPoint = new PointF(annotation.Point.X, annotation.Point.Y + textBound.Height() + v_GapInPointAndText);
                    annotation.DrawPoint = bottomPoint;
                    annotation.TextAlignment = Paint.Align.Center;
                    break;
                // The corner variants keep the point's X and change only the alignment, so TOPLEFT
                // text ends directly above the point and extends to the left.
                case AnnotationTextPosition.TOPLEFT:
                    PointF topleftPoint = new PointF(annotation.Point.X, annotation.Point.Y - v_GapInPointAndText);
                    annotation.DrawPoint = topleftPoint;
                    annotation.TextAlignment = Paint.Align.Right;
                    break;
                case AnnotationTextPosition.BOTTOMLEFT:
                    PointF bottomleftPoint = new PointF(annotation.Point.X, annotation.Point.Y + textBound.Height() + v_GapInPointAndText);
                    annotation.DrawPoint = bottomleftPoint;
                    annotation.TextAlignment = Paint.Align.Right;
                    break;
                case AnnotationTextPosition.TOPRIGHT:
                    PointF toprightPoint = new PointF(annotation.Point.X, annotation.Point.Y - v_GapInPointAndText);
                    annotation.DrawPoint = toprightPoint;
                    annotation.TextAlignment = Paint.Align.Left;
                    break;
                case AnnotationTextPosition.BOTTOMRIGHT:
                    PointF bottomrightPoint = new PointF(annotation.Point.X, annotation.Point.Y + textBound.Height() + v_GapInPointAndText);
                    annotation.DrawPoint = bottomrightPoint;
                    annotation.TextAlignment = Paint.Align.Left;
                    break;
            }
        }
    }
}
