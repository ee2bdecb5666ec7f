/*
 * Tests UI pieces by building them directly: the translation markup extension beside the
 * view-model localizer, the email validator attached to an Entry, the line and bar graphs drawn
 * onto an off-screen canvas, the expandable view on a started phone's main loop, and the value
 * converters. The graph tests read back the rectangles each graph reports through
 * OnGraphDrawCompleted after a single Draw call. The converter test fills an Application's
 * resources with colours and clears Application.Current when it finishes, so no later test sees
 * that app.
 */
using System.Globalization;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Graphics;
using Pelvitix.PellaRel.Application.Core;
using Pelvitix.PellaRel.Application.Core.Behaviors;
using Pelvitix.PellaRel.Application.Core.Controls;
using Pelvitix.PellaRel.Application.Core.Controls.BarGraphControl;
using Pelvitix.PellaRel.Application.Core.Controls.LinearGraphControl;
using Pelvitix.PellaRel.Application.Core.Converters;
using Pelvitix.PellaRel.Application.Core.Localization;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Domain.PatientEngagement.MyVitalsContext.Model;
using Pelvitix.PellaRel.Domain.PatientMessageProvider.PatientMessaging.Model;

namespace Pelvitix.PellaRel.Tests;

public class UiPiecesTests
{
    /// <summary>
    /// A fixed first day for both graphs' x-axes, so each data point's day offset from it gives an
    /// expected position from 0 to 6.
    /// </summary>
    private static readonly DateTime s_monday = new(2024, 3, 4);

    [Fact]
    public void AResourceKeyIsTranslatedInXamlAndInViewModels()
    {
        // ProvideValue is called through IMarkupExtension with no service provider, as a XAML load
        // would call it but with no page around it.
        var inXaml = (IMarkupExtension)new TranslateExtension { Text = nameof(AppResources.OnboardingMessage) };

        Assert.Equal(AppResources.OnboardingMessage, inXaml.ProvideValue(null));
        Assert.Equal(AppResources.OnboardingMessage, TranslateExtensionForViewModel.Localize(nameof(AppResources.OnboardingMessage)));
        // An unknown key behaves differently on each path: the XAML extension yields null, while
        // the view-model localizer falls back to returning the key itself.
        Assert.Null(((IMarkupExtension)new TranslateExtension { Text = "NoSuchKey" }).ProvideValue(null));
        Assert.Equal("NoSuchKey", TranslateExtensionForViewModel.Localize("NoSuchKey"));
    }

    [Fact]
    public void TheEmailValidatorAcceptsAnAddressAndRejectsAMalformedOne()
    {
        var entry = new Entry();
        var validator = new EmailValidator();
        // The validator works as a behavior, so IsValid is re-evaluated each time the attached
        // entry's Text changes.
        entry.Behaviors.Add(validator);

        entry.Text = "patient@clinic.example";
        Assert.True(validator.IsValid);

        // A doubled @ is the malformed case that must flip IsValid back to false after a valid
        // address.
        entry.Text = "patient@@clinic.example";
        Assert.False(validator.IsValid);
    }

    [Fact]
    public void TheLineGraphPlacesItsPointsByDayAndValue()
    {
        // Seven days from s_monday on the x-axis and 0 to 100 on the y-axis, with one point on day
        // 1 at 80 and one on day 4 at 20.
        var data = new LinearGraphData
        {
            XAxisMinDate = s_monday,
            XAxisMaxDate = s_monday.AddDays(6),
            YAxisMinValue = 0,
            YAxisMaxValue = 100,
            XAxisTexts = Enumerable.Range(0, 7).Select(day => day.ToString(CultureInfo.InvariantCulture)).ToList(),
            YAxisTexts = new List<string> { "100", "50", "0", string.Empty },
            FirstLinearGraphData = new List<GraphPointInfo>
            {
                new() { ActivityDate = s_monday.AddDays(1), ActivityData = 80 },
                new() { ActivityDate = s_monday.AddDays(4), ActivityData = 20 },
            },
        };
        var graph = new LinearGraph { IsToolTipOnBarAvailable = true };
        graph.SetValue(LinearGraph.LinearGraphSourceProperty, data);
        List<Tuple<RectF, GraphPointInfo>> points = null;
        // The handler keeps the bounds list the graph reports after drawing, so points stays null
        // if the draw never completes.
        graph.OnGraphDrawCompleted += (_, bounds) => points = bounds;

        // A PictureCanvas records the drawing without a window, and the 400 by 300 rectangle is
        // the area the graph lays itself out in.
        graph.Drawable.Draw(new PictureCanvas(0, 0, 400, 300), new RectF(0, 0, 400, 300));

        // Position is filled in by drawing, not by the test: day 1 after XAxisMinDate gives 1 and
        // day 4 gives 4.
        Assert.Equal(new[] { 1, 4 }, data.FirstLinearGraphData.Select(point => point.Position));
        Assert.Equal(2, points.Count);
        Assert.True(points[1].Item1.X > points[0].Item1.X, "a later day lies further right");
        // Canvas Y grows downward, so the point with value 20 having a larger Y than the point
        // with value 80 means it is drawn lower.
        Assert.True(points[1].Item1.Y > points[0].Item1.Y, "a smaller value lies lower");
    }

    [Fact]
    public void TheBarGraphSizesItsBarsByDayAndHours()
    {
        // Bars of 6 hours on day 2 and 3 hours on day 5, against a y-axis from 0 to 12 hours.
        var data = new BarGraphData
        {
            XAxisMinDate = s_monday,
            XAxisMaxDate = s_monday.AddDays(6),
            YAxisMinValue = 0,
            YAxisMaxValue = 12,
            XAxisTexts = Enumerable.Range(0, 7).Select(day => day.ToString(CultureInfo.InvariantCulture)).ToList(),
            YAxisTexts = new List<string> { "12", "6", "0", string.Empty },
            ListOfBarData = new List<BarData>
            {
                new() { ActivityDate = s_monday.AddDays(2), ActivityData = TimeSpan.FromHours(6), IsDataExists = true },
                new() { ActivityDate = s_monday.AddDays(5), ActivityData = TimeSpan.FromHours(3), IsDataExists = true },
            },
        };
        var graph = new BarGraph();
        graph.SetValue(BarGraph.BarGraphSourceProperty, data);
        List<Tuple<RectF, BarData>> bars = null;
        graph.OnGraphDrawCompleted += (_, bounds) => bars = bounds;

        graph.Drawable.Draw(new PictureCanvas(0, 0, 400, 300), new RectF(0, 0, 400, 300));

        Assert.Equal(new[] { 2, 5 }, data.ListOfBarData.Select(bar => bar.BarPosition));
        Assert.Equal(2, bars.Count);
        Assert.True(bars[1].Item1.X > bars[0].Item1.X, "a later day lies further right");
        // Bar height is proportional to hours above a zero base, so the 3-hour bar must be half
        // the 6-hour one, compared to three decimal places.
        Assert.Equal(bars[0].Item1.Height / 2d, bars[1].Item1.Height, 3);
    }

    [Fact]
    public void TheExpandableViewShowsAGroupsItemsUpToItsMostAndAGraphKeepsItsFontName()
    {
        // StartPhone with a fresh folder and no cartridge launches the app with no patient signed
        // in, and the views are built and read inside its main loop.
        var shown = TestApp.StartPhone(TestApp.NewFolder()).Loop.Run(() =>
        {
            // MaxNumberOfItems is set after the templates or before them.
            var expandables = new[]
            {
                new CustomExpandableView { ItemTemplate = new DataTemplate(() => new Label()), GroupHeaderTemplate = new DataTemplate(() => new Label()), MaxNumberOfItems = 2 },
                new CustomExpandableView { MaxNumberOfItems = 2, ItemTemplate = new DataTemplate(() => new Label()), GroupHeaderTemplate = new DataTemplate(() => new Label()) },
            };
            return expandables.Select(expandable =>
            {
                // One group holding three strings, so a limit of 2 must hide the third item.
                expandable.ItemsSource = new List<object> { new List<string> { "a", "b", "c" } };
                // The expandable view places its generated item views in the child stack named
                // content.
                var items = expandable.FindByName<VerticalStackLayout>("content").Children.Cast<View>();
                // Each visible view's BindingContext is its source item, so the list shows which
                // strings are on display.
                return items.Where(item => item.IsVisible).Select(item => item.BindingContext).ToList();
            }).ToList();
        });
        // Both orders of setting MaxNumberOfItems must show exactly a and b.
        Assert.All(shown, items => Assert.Equal(new object[] { "a", "b" }, items));

        // The font name that a binding sets is the graph's font name.
        var graph = new GraphicsBindableView();
        graph.SetValue(GraphicsBindableView.FontNameProperty, "OpenSans");
        Assert.Equal("OpenSans", (object)graph.FontName);
    }

    [Fact]
    public void TheConvertersFollowTheirRules()
    {
        var app = new Microsoft.Maui.Controls.Application();
        // Every resource key the converters below are expected to return.
        var colors = new[] { "FocusColorFocused", "FocusColorError", "FocusColorFocusedDSNEntry", "FocusColorUnFocusedDSNEntry", "FocusColorForDSNEntryError", "MessageTitleTextColor", "MessagesUrgentTextColor", "BrandColor80", "BrandColor50", "Neutral30" };
        for (int index = 0; index < colors.Length; index++)
        {
            // Each key gets its own colour, FromRgb with its index, so an assertion can tell which
            // resource a converter returned.
            app.Resources[colors[index]] = Color.FromRgb(index, 0, 0);
        }

        try
        {
            // A local helper passes the invariant culture and an object target type, so results
            // depend only on value and parameter.
            object Convert(IValueConverter converter, object value, object parameter = null) => converter.Convert(value, typeof(object), parameter, CultureInfo.InvariantCulture);
            object Resource(string key) => app.Resources[key];

            Assert.Equal(Resource("FocusColorFocused"), Convert(new BorderFocusColorConverter(), BorderFocusColor.Focused));
            Assert.Equal(Resource("FocusColorError"), Convert(new BorderFocusColorConverter(), BorderFocusColor.Error));
            // Unfocused maps to Transparent, not to any resource.
            Assert.Equal(Colors.Transparent, Convert(new BorderFocusColorConverter(), BorderFocusColor.UnFocused));
            Assert.Equal(Resource("FocusColorFocusedDSNEntry"), Convert(new FocusColorConverterForDsnEntry(), BorderFocusColor.Focused));
            Assert.Equal(Resource("FocusColorForDSNEntryError"), Convert(new FocusColorConverterForDsnEntry(), BorderFocusColor.Error));
            // A null value for the DSN entry converter yields the unfocused DSN colour.
            Assert.Equal(Resource("FocusColorUnFocusedDSNEntry"), Convert(new FocusColorConverterForDsnEntry(), null));
            Assert.Equal(Resource("MessagesUrgentTextColor"), Convert(new MessagesUrgencyTextColorConverter(), MessageUrgency.Urgent));
            Assert.Equal(Resource("BrandColor80"), Convert(new MessagesUrgencyTextColorConverter(), MessageUrgency.Informational));
            Assert.Equal(Resource("MessageTitleTextColor"), Convert(new MessagesUrgencyTextColorConverter(), MessageUrgency.Important));
            Assert.Equal(Resource("BrandColor50"), Convert(new MyVitalWeightColorConverter(), StatisticalFlag.OutOfRangeAlert));
            Assert.Equal(Resource("Neutral30"), Convert(new MyVitalWeightColorConverter(), StatisticalFlag.IdealOrNormal));
            // The parameter picks the gradient end: "Start" gives (1, 0) and "End" gives (0, 0).
            Assert.Equal(new Point(1, 0), Convert(new GradientDirectionConverter(), true, "Start"));
            Assert.Equal(new Point(0, 0), Convert(new GradientDirectionConverter(), true, "End"));
            Assert.Equal(GridLength.Auto, Convert(new GridLengthConverter(), true));
            Assert.Equal(GridLength.Star, Convert(new GridLengthConverter(), false));
            Assert.Equal(180, Convert(new ImageRotationConverter(), true));
            Assert.Equal(0, Convert(new ImageRotationConverter(), false));
            Assert.Equal("SAVE", Convert(new StringCaseConverter(), "Save"));
            // A value that is not a DateTime converts to an empty string.
            Assert.Equal(string.Empty, Convert(new MessagesDateTimeFormatConverter(), "not a date"));
            // The expected text is the short date pattern of the culture
            // DateTimeExtension.ApplyCultureInfo returns.
            Assert.Equal(s_monday.ToString("d", DateTimeExtension.ApplyCultureInfo()), Convert(new MessagesDateTimeFormatConverter(), s_monday));
            foreach (IValueConverter arrow in new IValueConverter[] { new BackButtonImageConverter(), new ArrowRightImageConverter(), new ArrowBannerRightImageConverter() })
            {
                // Each arrow converter must choose a different image file for true than for false.
                Assert.NotEqual(((FileImageSource)Convert(arrow, true)).File, ((FileImageSource)Convert(arrow, false)).File);
            }
        }
        finally
        {
            // Clearing Application.Current keeps this test's resources out of later tests, which
            // run one at a time.
            Microsoft.Maui.Controls.Application.Current = null;
        }
    }
}
