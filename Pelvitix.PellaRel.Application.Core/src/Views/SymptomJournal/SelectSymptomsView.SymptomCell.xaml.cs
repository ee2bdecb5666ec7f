/*
 * Builds one row of the symptom selection list in code; the row's binding context is a pair, with
 * the symptom under Item1 and its selection state under Item2. Tapping the row's content runs the
 * page view model's MakeCheckBoxVisibleCommand with the symptom's id. The check box follows
 * IsSelected. A small image button, visible only for user-defined symptoms, runs
 * DeleteCustomOptionCommand with the same id. Page-level commands are reached through the element
 * that FindByName returns for nameof(SelectSymptoms), while colors and styles come from
 * FindStaticResource.
 */
using Pelvitix.PellaRel.Application.Core.Controls;
using Pelvitix.PellaRel.Application.Core.ViewModels.SymptomJournal;
using Pelvitix.PellaRel.Domain.PatientEngagement.SymptomJournalContext.Model;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Graphics;
using System.Collections.Generic;

namespace Pelvitix.PellaRel.Application.Core.Views.SymptomJournal
{
    public partial class SelectSymptomsView : global::Microsoft.Maui.Controls.ContentPage {

        private TableViewCell CreateSymptomCell()
        {
            var cell = new TableViewCell();

            // Two rows: the star row holds the content, and the auto row below it holds the 1-unit
            // separator, all within a fixed height of 60.
            var rootGrid = new Grid();
            rootGrid.Padding = new Thickness(0);
            rootGrid.AutomationId = "";
            rootGrid.HeightRequest = 60;
            rootGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            rootGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            var contentGrid = new Grid();
            contentGrid.RowSpacing = 0;
            contentGrid.VerticalOptions = LayoutOptions.Fill;
            // Three columns: the check box sizes to itself, the name takes the remaining width,
            // and the action button sizes to itself at the end.
            contentGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            contentGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            contentGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

            var tapGesture = new TapGestureRecognizer();
            // The binding's source is the page element and not the row, so the path must start at
            // BindingContext to reach the view model instead of the row's pair.
            tapGesture.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext." + nameof(SelectSymptomsViewModel.MakeCheckBoxVisibleCommand), source: FindByName(nameof(SelectSymptoms))));
            // The command parameter comes from the row's own context, so every row passes its own
            // symptom's id to the shared command.
            tapGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("Item1." + nameof(Symptom.SymptomId)));
            contentGrid.GestureRecognizers.Add(tapGesture);

            var checkBox = new SquareCheckBox();
            checkBox.Margin = new Thickness(17, 0, 14, 0);
            checkBox.WidthRequest = 25;
            checkBox.HeightRequest = 25;
            checkBox.Color = (Color)FindStaticResource("");
            checkBox.InputTransparent = false;
            // CheckBox.IsCheckedProperty binds two-way by default, so toggling the box writes back
            // to the row's IsSelected.
            checkBox.SetBinding(CheckBox.IsCheckedProperty, new Binding("Item2." + nameof(SymptomSelected.IsSelected)));
            checkBox.Visual = (IVisual)new VisualTypeConverter().ConvertFromInvariantString("");
            // Binding.SelfPath uses the whole pair as the value that feeds the formatted
            // automation id.
            checkBox.SetBinding(Element.AutomationIdProperty, new Binding(Binding.SelfPath, stringFormat: ""));
            contentGrid.Children.Add(checkBox);

            var nameLabel = new Label();
            // The automation id and the displayed text both come from SymptomName, so each row's
            // id follows its visible label.
            nameLabel.SetBinding(Element.AutomationIdProperty, new Binding("Item1." + nameof(Symptom.SymptomName)));
            Grid.SetColumn(nameLabel, 1);
            nameLabel.SetBinding(Label.TextProperty, new Binding("Item1." + nameof(Symptom.SymptomName)));
            nameLabel.FontAttributes = FontAttributes.None;
            nameLabel.HorizontalTextAlignment = TextAlignment.Start;
            nameLabel.HorizontalOptions = LayoutOptions.Start;
            nameLabel.VerticalOptions = LayoutOptions.Center;
            nameLabel.VerticalTextAlignment = TextAlignment.Center;
            nameLabel.Style = (Style)FindStaticResource("");

            var labelMargin = new OnPlatform<Thickness>();
            labelMargin.Platforms.Add(new On { Platform = new List<string> { "" }, Value = "" });
            labelMargin.Platforms.Add(new On { Platform = new List<string> { "" }, Value = "" });
            // Casting the OnPlatform value picks the margin for the running platform.
            nameLabel.Margin = (Thickness)labelMargin;
            contentGrid.Children.Add(nameLabel);

            var actionButton = new ImageButton();
            Grid.SetColumn(actionButton, 2);
            actionButton.Source = ImageSource.FromFile("");
            actionButton.AutomationId = "";
            actionButton.BackgroundColor = Colors.Transparent;
            actionButton.Margin = new Thickness(0, 0, 16, 0);
            actionButton.HeightRequest = 20;
            actionButton.WidthRequest = 20;
            actionButton.HorizontalOptions = LayoutOptions.End;
            // A click both executes this bound command and raises Clicked, so
            // OnSymptomActionClicked runs alongside it.
            actionButton.SetBinding(ImageButton.CommandProperty, new Binding("BindingContext." + nameof(SelectSymptomsViewModel.DeleteCustomOptionCommand), source: FindByName(nameof(SelectSymptoms))));
            actionButton.Clicked += OnSymptomActionClicked;
            actionButton.SetBinding(ImageButton.CommandParameterProperty, new Binding("Item1." + nameof(Symptom.SymptomId)));
            // Only rows whose symptom is user-defined show the button, so built-in symptoms offer
            // no delete action here.
            actionButton.SetBinding(VisualElement.IsVisibleProperty, new Binding("Item1." + nameof(Symptom.IsUserDefinedSymptom)));
            contentGrid.Children.Add(actionButton);

            rootGrid.Children.Add(contentGrid);

            var separator = new BoxView();
            Grid.SetRow(separator, 1);
            separator.Margin = new Thickness(0);
            separator.BackgroundColor = (Color)FindStaticResource("");
            separator.HorizontalOptions = LayoutOptions.Fill;
            separator.HeightRequest = 1;
            rootGrid.Children.Add(separator);

            cell.View = rootGrid;
            return cell;
        }

        private object FindStaticResource(string key)
        {
            // The page's own resources win over the application's, and a key found in neither
            // gives null.
            if (Resources.TryGetValue(key, out var value) || global::Microsoft.Maui.Controls.Application.Current.Resources.TryGetValue(key, out value))
                return value;
            return null;
        }
    }
}
