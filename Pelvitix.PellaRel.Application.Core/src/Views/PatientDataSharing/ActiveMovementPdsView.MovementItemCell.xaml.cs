/*
 * Builds in code the cell for one item in the active movement data-sharing list.
 * CreateMovementItemCell makes a ViewCell with its own name scope and a two-column grid. A caption
 * sits on the left, and two icons share the right column, taking their images and visibility from
 * named page elements. FindResource supplies the font, colours and converters, searching the page
 * first and then the application.
 */
using System.Collections.Generic;
using Pelvitix.PellaRel.Application.Core.ViewModels.PatientDataSharing;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Controls.Internals;

namespace Pelvitix.PellaRel.Application.Core.Views.PatientDataSharing
{
    public partial class ActiveMovementPdsView : ContentPage
    {
        /// <summary>
        /// Returns a new ViewCell, typed as object, on each call, so every item gets separate
        /// controls. Text and automation ids bind to the item's BindingContext.
        /// </summary>
        private object CreateMovementItemCell()
        {
            var cell = new ViewCell();
            // The cell gets its own NameScope, so names registered inside it stay apart from the
            // page's scope.
            NameScope.SetNameScope(cell, new NameScope());

            var grid = new Grid
            {
                HeightRequest = 60d,
                VerticalOptions = LayoutOptions.Fill,
                HorizontalOptions = LayoutOptions.Fill,
                Padding = new Thickness(20d, 0d, 20d, 14d)
            };
            grid.SetBinding(Element.AutomationIdProperty, new Binding(""));
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            // Column 0 sizes to the caption and column 1 takes the rest, so the End-aligned icons
            // sit at the right edge.
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            var caption = new Label();
            Grid.SetColumn(caption, 0);
            caption.SetBinding(Element.AutomationIdProperty, new Binding(""));
            caption.SetBinding(Label.TextProperty, new Binding(""));
            caption.FontFamily = (string)FindResource("БийУЅваТлжХ");
            caption.FontSize = 17d;
            caption.TextColor = (Color)FindResource("");
            caption.VerticalOptions = LayoutOptions.Center;
            caption.HorizontalOptions = LayoutOptions.Start;
            caption.Margin = new Thickness(0d, 8d, 0d, 0d);
            grid.Children.Add(caption);

            var firstIcon = new Image();
            Grid.SetColumn(firstIcon, 1);
            firstIcon.SetBinding(Element.AutomationIdProperty, new Binding("ԪԗԟԎԁԋԦԂԎԈԊԮԚԛԀԂԎԛԆԀԁԦԋ"));
            firstIcon.HorizontalOptions = LayoutOptions.End;
            firstIcon.VerticalOptions = LayoutOptions.Center;
            // The binding source is a named page element rather than the item, so every cell shows
            // the icon chosen by the same page-level value through the converter.
            firstIcon.SetBinding(Image.SourceProperty, new Binding("", converter: (IValueConverter)FindResource(""), source: FindByName("")));
            firstIcon.SetBinding(VisualElement.IsVisibleProperty, new Binding("", source: FindByName("")));
            AutomationProperties.SetIsInAccessibleTree(firstIcon, true);
            firstIcon.Opacity = 0.69;
            firstIcon.Margin = new Thickness(0d, 8d, 0d, 0d);
            grid.Children.Add(firstIcon);

            // Uses the same column and alignment as the first icon, so the two overlap; their
            // visibility bindings decide which one is seen.
            var secondIcon = new Image();
            Grid.SetColumn(secondIcon, 1);
            secondIcon.SetBinding(Element.AutomationIdProperty, new Binding(""));
            AutomationProperties.SetIsInAccessibleTree(secondIcon, true);
            secondIcon.HorizontalOptions = LayoutOptions.End;
            secondIcon.VerticalOptions = LayoutOptions.Center;
            secondIcon.Margin = new Thickness(0d, 8d, 0d, 0d);
            secondIcon.SetBinding(Image.SourceProperty, new Binding("", converter: (IValueConverter)FindResource(""), source: FindByName("")));
            secondIcon.SetBinding(VisualElement.IsVisibleProperty, new Binding("", converter: (IValueConverter)FindResource(""), source: FindByName("")));
            secondIcon.Opacity = 0.69;
            grid.Children.Add(secondIcon);

            cell.View = grid;
            return cell;
        }

        /// <summary>
        /// Checks both dictionaries for null before using them, and throws KeyNotFoundException
        /// when neither has the key, which stops the cell from being built.
        /// </summary>
        private object FindResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
            {
                return value;
            }

            var application = Microsoft.Maui.Controls.Application.Current;
            if (application != null && application.Resources.TryGetValue(key, out value))
            {
                return value;
            }

            throw new KeyNotFoundException(key);
        }
    }
}
