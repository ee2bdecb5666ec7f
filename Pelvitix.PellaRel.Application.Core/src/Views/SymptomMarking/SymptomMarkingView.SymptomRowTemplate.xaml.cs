/*
 * Builds in code the cell for one row of the symptom list: a table cell holding an outer grid with
 * margins, and inside it a grid with a check box and the answer text. The row's binding context
 * must expose NavigationId and IsSelectable, an Item1 carrying the journal answer's id and text,
 * and an Item2 whose IsSelected drives the check box. Tapping the row sends the answer id to a
 * command of the page's view model. The colour and the converter are fetched through
 * LookupResource, which searches the page's resources before the application's.
 */
namespace Pelvitix.PellaRel.Application.Core.Views.SymptomMarking
{
    using System.Collections.Generic;
    using Pelvitix.PellaRel.Application.Core.Controls;
    using Microsoft.Maui;
    using Microsoft.Maui.Controls;
    using Microsoft.Maui.Graphics;

    /// <summary>
    /// Defines the <see cref="SymptomMarkingView" />
    /// </summary>
    public partial class SymptomMarkingView
    {
        /// <summary>
        /// Returns the finished cell as an object. The elements are created first, then configured,
        /// and are nested only at the end.
        /// </summary>
        private object LoadSymptomRowTemplate()
        {
            Label label0 = new Label();
            Grid grid0 = new Grid();
            Grid grid1 = new Grid();
            TableViewCell tableViewCell0 = new TableViewCell();

            // The cast picks the value for the running platform: 60 on iOS, 55 on Android. No
            // value is listed for any other platform.
            tableViewCell0.Height = (double)new OnPlatform<double>
            {
                Platforms =
                {
                    new On { Platform = new List<string> { "iOS" }, Value = 60d },
                    new On { Platform = new List<string> { "Android" }, Value = 55d },
                },
            };

            grid1.Margin = new Thickness(15d, 5d, 15d, 5d);
            // The grid's requested height repeats the cell height per platform.
            grid1.HeightRequest = (double)new OnPlatform<double>
            {
                Platforms =
                {
                    new On { Platform = new List<string> { "iOS" }, Value = 60d },
                    new On { Platform = new List<string> { "Android" }, Value = 55d },
                },
            };

            // Three columns: the check box sits in the first Auto column because it is never given
            // a column, and the label is placed in the Star column, which takes the remaining
            // width.
            grid0.Margin = new Thickness(30d, 0d, 0d, 0d);
            grid0.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            grid0.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            grid0.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

            TapGestureRecognizer tapGestureRecognizer0 = new TapGestureRecognizer();
            // The source is the page itself, so the path goes through the page's BindingContext to
            // reach the view model's command rather than the row's context. Using nameof keeps the
            // path in step with the property name.
            tapGestureRecognizer0.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext." + nameof(ViewModels.SymptomMarking.SymptomMarkingViewModel.MakeCheckBoxVisibleCommand), source: this));
            // The parameter is bound against the row's own context, so a tap sends that row's
            // answer id.
            tapGestureRecognizer0.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("Item1." + nameof(Domain.ClinicProvider.CareLink.PatientGateway.Models.SymptomMark.PatientSymptomsJournalAnswer.AnswerId)));
            grid0.GestureRecognizers.Add(tapGestureRecognizer0);

            SquareCheckBox squareCheckBox0 = new SquareCheckBox();
            // The format gives the check box an automation id such as "symptom_marking_pain" for a
            // NavigationId of "pain". The label gets the bare NavigationId.
            squareCheckBox0.SetBinding(Element.AutomationIdProperty, new Binding("NavigationId", stringFormat: "symptom_marking_{0}"));
            squareCheckBox0.HeightRequest = 27d;
            squareCheckBox0.SetBinding(CheckBox.IsCheckedProperty, new Binding("Item2." + nameof(ViewModels.SymptomMarking.SymptomSelector.IsSelected)));
            // Turns the visual's name into an IVisual through the same converter that markup would
            // use.
            squareCheckBox0.Visual = (IVisual)new VisualTypeConverter().ConvertFromInvariantString("MaterialVisual");
            squareCheckBox0.WidthRequest = 27d;
            // If neither the page nor the application defines "primaryColor", LookupResource
            // returns null and the colour is null instead of throwing.
            squareCheckBox0.Color = (Color)LookupResource("primaryColor");
            grid0.Children.Add(squareCheckBox0);

            Grid.SetColumn(label0, 1);
            label0.Margin = new Thickness(23.5, 0d, 0d, 0d);
            label0.SetBinding(Element.AutomationIdProperty, new Binding("NavigationId"));
            label0.FontAttributes = FontAttributes.None;
            label0.HorizontalOptions = LayoutOptions.Fill;
            label0.HorizontalTextAlignment = TextAlignment.Start;
            // The label's style is chosen by a converter from the row's IsSelectable value, with a
            // fixed parameter string.
            label0.SetBinding(
                VisualElement.StyleProperty,
                new Binding(
                    "IsSelectable",
                    converter: (IValueConverter)LookupResource("ListElementSelectionConverter"),
                    converterParameter: "SymptomMarkingConverterParameter"));
            label0.SetBinding(Label.TextProperty, new Binding("Item1." + nameof(Domain.ClinicProvider.CareLink.PatientGateway.Models.SymptomMark.PatientSymptomsJournalAnswer.AnswerText)));
            label0.VerticalOptions = LayoutOptions.Center;
            label0.VerticalTextAlignment = TextAlignment.Center;
            // A font size of 14 is listed only for Android.
            label0.FontSize = (double)new OnPlatform<double>
            {
                Platforms =
                {
                    new On { Platform = new List<string> { "Android" }, Value = 14d },
                },
            };

            grid0.Children.Add(label0);
            grid1.Children.Add(grid0);
            tableViewCell0.View = grid1;
            return tableViewCell0;
        }

        /// <summary>
        /// Finds a resource by key. The page's own dictionary is searched first, so a page-level
        /// key wins over an application-wide key of the same name. If neither holds the key, or
        /// there is no current application, the result is null.
        /// </summary>
        private object LookupResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out object value))
            {
                return value;
            }

            Microsoft.Maui.Controls.Application application = Microsoft.Maui.Controls.Application.Current;
            if (application != null && application.Resources.TryGetValue(key, out value))
            {
                return value;
            }

            return null;
        }
    }
}
