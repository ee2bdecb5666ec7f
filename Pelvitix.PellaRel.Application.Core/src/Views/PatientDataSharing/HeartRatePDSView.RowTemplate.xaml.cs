/*
 * Builds the cell for one heart-rate row in a list: a ViewCell holding a horizontal StackLayout
 * with four labels, returned as an object so it can serve as a data template's content factory.
 * The first and last labels show text bound from the row's item, and the middle two show
 * translated text fixed when the cell is created. Colours and fonts come from dynamic resources,
 * so they follow resource changes after creation. Each label's automation id and the first three
 * labels' visibility are bound per item.
 */
using Pelvitix.PellaRel.Application.Core.Localization;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Internals;
using Microsoft.Maui.Controls.Xaml;

namespace Pelvitix.PellaRel.Application.Core.Views.PatientDataSharing;

public partial class HeartRatePDSView : ContentPage
{
    private sealed partial class HeartRateRowTemplate
    {
        internal object LoadDataTemplate()
        {
            var cell = new ViewCell();
            // Gives each generated cell its own name scope, so element names inside one row do not
            // clash with those of other rows or the page.
            NameScope.SetNameScope(cell, new NameScope());

            var row = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.Fill,
                Margin = new Thickness(20d, 0d, 20d, 2d)
            };
            // A dynamic resource rather than a fixed colour, so the row background updates when
            // the resource dictionary entry changes.
            row.SetDynamicResource(VisualElement.BackgroundColorProperty, Microsoft.Maui.Controls.rzyoila2.vysdv5xf("", 33263));
            // Fixed row height of 71 units, with 6 units of spacing between neighbouring labels.
            row.HeightRequest = 71d;
            row.Spacing = 6d;

            var firstLabel = new Label();
            firstLabel.SetBinding(Element.AutomationIdProperty, new Binding(Microsoft.Maui.Controls.rzyoila2.vysdv5xf("", 23738)));
            // The bound value is passed through the string format before it is shown, rather than
            // appearing raw.
            firstLabel.SetBinding(Label.TextProperty, new Binding(
                Microsoft.Maui.Controls.rzyoila2.vysdv5xf("ằẓẄẙẆẙẄẉẴẑẄẑ", 7920),
                stringFormat: Microsoft.Maui.Controls.rzyoila2.vysdv5xf("⿶⾽⾷⿋⾽⿰", 12173)));
            firstLabel.VerticalOptions = LayoutOptions.Center;
            // The 16-unit left margin adds to the row's 20-unit margin, so this text starts 36
            // units from the cell's left edge.
            firstLabel.Margin = new Thickness(16d, 0d, 0d, 0d);
            firstLabel.SetDynamicResource(Label.FontFamilyProperty, Microsoft.Maui.Controls.rzyoila2.vysdv5xf("БийУЅваТлжХ", 1111));
            firstLabel.FontSize = 17d;
            firstLabel.SetDynamicResource(Label.TextColorProperty, Microsoft.Maui.Controls.rzyoila2.vysdv5xf("ﰿﰝﰆﰂﰎﰝﰖﱏﰡﰊﰚﰛﰝﰎﰃﰜﱀﰬﰇﰎﰝﰌﰀﰎﰃﱏﰨﰝﰎﰖ", 64623));
            firstLabel.LineHeight = 1.17;
            // Bound visibility lets an item hide this label, and its space, in its own row.
            firstLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding(Microsoft.Maui.Controls.rzyoila2.vysdv5xf("", 57920)));
            row.Children.Add(firstLabel);

            var secondLabel = new Label();
            secondLabel.SetBinding(Element.AutomationIdProperty, new Binding(Microsoft.Maui.Controls.rzyoila2.vysdv5xf("", 15301)));
            // The translation is looked up once, with no service provider, and assigned rather
            // than bound, so this text stays as it was when the cell was built even if the
            // language changes later.
            secondLabel.Text = (string)((IMarkupExtension)new TranslateExtension
            {
                Text = Microsoft.Maui.Controls.rzyoila2.vysdv5xf("", 42030)
            }).ProvideValue(null);
            secondLabel.VerticalOptions = LayoutOptions.Center;
            secondLabel.SetDynamicResource(Label.FontFamilyProperty, Microsoft.Maui.Controls.rzyoila2.vysdv5xf("БийУЅваТлжХ", 1111));
            secondLabel.FontSize = 17d;
            secondLabel.SetDynamicResource(Label.TextColorProperty, Microsoft.Maui.Controls.rzyoila2.vysdv5xf("ﰿﰝﰆﰂﰎﰝﰖﱏﰡﰊﰚﰛﰝﰎﰃﰜﱀﰬﰇﰎﰝﰌﰀﰎﰃﱏﰨﰝﰎﰖ", 64623));
            secondLabel.LineHeight = 1.17;
            secondLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding(Microsoft.Maui.Controls.rzyoila2.vysdv5xf("", 57920)));
            row.Children.Add(secondLabel);

            var thirdLabel = new Label();
            thirdLabel.SetBinding(Element.AutomationIdProperty, new Binding(Microsoft.Maui.Controls.rzyoila2.vysdv5xf("", 2849)));
            thirdLabel.Text = (string)((IMarkupExtension)new TranslateExtension
            {
                Text = Microsoft.Maui.Controls.rzyoila2.vysdv5xf("", 31323)
            }).ProvideValue(null);
            thirdLabel.VerticalOptions = LayoutOptions.Center;
            thirdLabel.SetDynamicResource(Label.FontFamilyProperty, Microsoft.Maui.Controls.rzyoila2.vysdv5xf("БийУЅваТлжХ", 1111));
            thirdLabel.FontSize = 17d;
            // This label uses a different text-colour resource key from the other three labels.
            thirdLabel.SetDynamicResource(Label.TextColorProperty, Microsoft.Maui.Controls.rzyoila2.vysdv5xf("ΔΥθδϠΡήΤϠΉΣίήϯ\u0382άΡΣΫϠ΄ΩγΡ\u03A2άΥΤ", 960));
            thirdLabel.LineHeight = 1.17;
            // In addition to the 6-unit spacing, this margin puts 22 units between this label and
            // the previous one.
            thirdLabel.Margin = new Thickness(16d, 0d, 0d, 0d);
            thirdLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding(Microsoft.Maui.Controls.rzyoila2.vysdv5xf("", 63499)));
            row.Children.Add(thirdLabel);

            var trailingLabel = new Label();
            trailingLabel.SetBinding(Element.AutomationIdProperty, new Binding(Microsoft.Maui.Controls.rzyoila2.vysdv5xf("", 60842)));
            trailingLabel.SetBinding(Label.TextProperty, new Binding(Microsoft.Maui.Controls.rzyoila2.vysdv5xf("", 51188)));
            // EndAndExpand takes the leftover width of the horizontal stack and pushes this label
            // to the right end; with its own 16-unit margin and the row's 20, it ends 36 units
            // from the right edge.
            trailingLabel.HorizontalOptions = LayoutOptions.EndAndExpand;
            trailingLabel.VerticalOptions = LayoutOptions.Center;
            trailingLabel.Margin = new Thickness(0d, 0d, 16d, 0d);
            trailingLabel.SetDynamicResource(Label.FontFamilyProperty, Microsoft.Maui.Controls.rzyoila2.vysdv5xf("", 30394));
            // A smaller 12-unit font than the 17-unit labels, with a taller 1.33 line height.
            trailingLabel.FontSize = 12d;
            trailingLabel.SetDynamicResource(Label.TextColorProperty, Microsoft.Maui.Controls.rzyoila2.vysdv5xf("ﰿﰝﰆﰂﰎﰝﰖﱏﰡﰊﰚﰛﰝﰎﰃﰜﱀﰬﰇﰎﰝﰌﰀﰎﰃﱏﰨﰝﰎﰖ", 64623));
            trailingLabel.LineHeight = 1.33;
            row.Children.Add(trailingLabel);

            // The stack becomes the cell's only view; the caller receives the cell typed as
            // object.
            cell.View = row;
            return cell;
        }
    }
}
