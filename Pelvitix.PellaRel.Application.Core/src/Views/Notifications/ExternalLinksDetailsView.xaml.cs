/*
 * Renders a bindable list of links as rows, each made of an arrow icon and a word-wrapping text
 * label. Tapping either part runs LinkCommand with that link as its parameter. Whenever Links is
 * assigned, OnPropertyChanged rebuilds the LinkView container from scratch. It adds one row per
 * link that has both display text and a URL, and hides the container when the list is null or
 * empty. LinkCommand is read only while each row is built, so it must be set before Links; setting
 * it later does not change rows already built.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using Pelvitix.PellaRel.Domain.NotificationProvider.Messenger.Model;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Graphics;
using Thickness = Microsoft.Maui.Thickness;
using Microsoft.Maui.Controls;
using Microsoft.Maui;

namespace Pelvitix.PellaRel.Application.Core.Views.Notifications;

[ExcludeFromCodeCoverage]
public partial class ExternalLinksDetailsView
{
    public static readonly BindableProperty LinksProperty = BindableProperty.Create("Links", typeof(List<Link>), typeof(ExternalLinksDetailsView));

    public List<Link> Links
    {
        get { return (List<Link>)GetValue(LinksProperty); }
        set { SetValue(LinksProperty, value); }
    }

    public static readonly BindableProperty LinkCommandProperty = BindableProperty.Create("LinkCommand", typeof(ICommand), typeof(ExternalLinksDetailsView));

    public ICommand LinkCommand
    {
        get { return (ICommand)GetValue(LinkCommandProperty); }
        set { SetValue(LinkCommandProperty, value); }
    }

    public ExternalLinksDetailsView()
    {
        InitializeComponent();
    }

    protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
    {
        base.OnPropertyChanged(propertyName);

        if (propertyName == nameof(Links))
        {
            // A null or empty list gives false.
            var linkExistsForDisplay = Links?.Any() ?? false;
            // Existing rows are removed first so that assigning Links again replaces the rows
            // instead of adding duplicates.
            LinkView.Children.Clear();

            if (linkExistsForDisplay)
            {
                foreach (var link in Links.Where(link => !string.IsNullOrWhiteSpace(link.DisplayText) && !string.IsNullOrWhiteSpace(link.Url)))
                {
                    LinkView.Add(LinkLayout(link));
                }
            }

            // Visibility follows the unfiltered list, so a list whose links all lack text or a URL
            // shows the container with no rows.
            LinkView.IsVisible = linkExistsForDisplay;
        }
    }

    private Grid LinkLayout(Link link)
    {
        Label label = new Label
        {
            LineBreakMode = LineBreakMode.WordWrap,
            VerticalOptions = LayoutOptions.Start
        };
        label.AutomationId = link.LinkAutomationId;
        FormattedString formattedstring = new FormattedString();
        label.FormattedText = formattedstring;
        // If the "TextLink" resource is not a Style, the "as" cast gives null.
        label.Style = Microsoft.Maui.Controls.Application.Current.Resources["TextLink"] as Style;
        label.GestureRecognizers.Add(new TapGestureRecognizer
        {
            Command = LinkCommand,
            CommandParameter = link
        });
        Image image = new Image
        {
            Margin = new Thickness(0, 5, 0, 0),
            HeightRequest = 17.5,
            WidthRequest = 17.5,
            VerticalOptions = LayoutOptions.Start,
            HorizontalOptions = LayoutOptions.Center,
            Source = "arrow_redcircle_link.svg"
        };

        label.Margin = new Thickness(0, 0, 0, 4);
        formattedstring.Spans.Add(new Span
        {
            Text = link.DisplayText,
        });

        // The icon gets its own recognizer so that tapping it acts the same as tapping the text.
        image.GestureRecognizers.Add(new TapGestureRecognizer
        {
            Command = LinkCommand,
            CommandParameter = link
        });
        Grid grid = new Grid
        {
            ColumnSpacing = 4,
            FlowDirection = AppInfo.RequestedLayoutDirection == LayoutDirection.RightToLeft ? FlowDirection.RightToLeft : FlowDirection.LeftToRight,
            AutomationId = "externalLinksTextGrid",
        };

        RowDefinition rowDefinition1 = new RowDefinition
        {
            Height = GridLength.Auto,
        };
        grid.RowDefinitions.Add(rowDefinition1);

        ColumnDefinition columnDefinition1 = new ColumnDefinition
        {
            Width = GridLength.Auto,
        };
        // The star column takes the width left after the icon's auto column, which lets the label
        // wrap inside it.
        ColumnDefinition columnDefinition2 = new ColumnDefinition
        {
            Width = GridLength.Star,
        };

        grid.ColumnDefinitions.Add(columnDefinition1);
        grid.ColumnDefinitions.Add(columnDefinition2);

        // Grid.Add takes column then row: the icon goes in column 0 and the label in column 1.
        grid.Add(image, 0, 0);
        grid.Add(label, 1, 0);
        return grid;
    }
}
