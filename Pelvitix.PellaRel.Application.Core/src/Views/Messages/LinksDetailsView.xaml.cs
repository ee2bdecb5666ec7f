/*
 * Shows a list of tappable links inside the LinkView container. When the Links bindable property
 * changes, the override hides the container if the list is null or empty, clears it, and rebuilds
 * one horizontal row for each link whose display text and URL are both non-blank. Each row pairs
 * an icon image with a word-wrapped label, and a tap on either one runs LinkCommand with that link
 * as the parameter. LinkCommand is read only while rows are being built, so it must be set before
 * Links for the rows to carry it.
 */
using CommunityToolkit.Maui.Converters;
using Pelvitix.PellaRel.Domain.NotificationProvider.Messenger.Model;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Input;

namespace Pelvitix.PellaRel.Application.Core.Views.Messages;

[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
public partial class LinksDetailsView : ContentView
{
    public static readonly BindableProperty LinksProperty =
        BindableProperty.Create(nameof(Links), typeof(List<Link>), typeof(LinksDetailsView), null, BindingMode.TwoWay);

    public static readonly BindableProperty LinkCommandProperty =
        BindableProperty.Create(nameof(LinkCommand), typeof(ICommand), typeof(LinksDetailsView), null, BindingMode.TwoWay);

    public List<Link> Links
    {
        get { return (List<Link>)GetValue(LinksProperty); }
        set { SetValue(LinksProperty, value); }
    }

    public ICommand LinkCommand
    {
        get { return (ICommand)GetValue(LinkCommandProperty); }
        set { SetValue(LinkCommandProperty, value); }
    }

    public LinksDetailsView()
    {
        InitializeComponent();
    }

    /// <inheritdoc />
    protected override void OnPropertyChanged([CallerMemberName] string? propertyName = null)
    {
        base.OnPropertyChanged(propertyName);

        // Only a change to Links rebuilds the rows; a later change to LinkCommand leaves existing
        // rows holding the old command.
        if (propertyName != nameof(Links))
        {
            return;
        }

        // An empty list hides the container just as a null list does.
        var linksExist = Links != null && Links.Any();
        LinkView.IsVisible = linksExist;

        // Clearing first keeps rows from piling up when Links is reassigned.
        LinkView.Children.Clear();

        if (linksExist)
        {
            // Links missing display text or URL are skipped, so with two links that both have
            // blank URLs the container is visible but holds no rows.
            foreach (var link in Links.Where(link => !string.IsNullOrWhiteSpace(link.DisplayText) && !string.IsNullOrWhiteSpace(link.Url)))
            {
                LinkView.Add(GetHSLayoutContents(link));
            }
        }
    }

    private StackLayout GetHSLayoutContents(Link link)
    {
        var LinkTextView = new Label
        {
            LineBreakMode = LineBreakMode.WordWrap,
            Margin = new Thickness(0, 0, 0, 4),
            AutomationId = link.LinkAutomationId
        };

        var formatted_text = new FormattedString();
        formatted_text.Spans.Add(new Span
        {
            Text = link.DisplayText
        });

        LinkTextView.FormattedText = formatted_text;
        LinkTextView.VerticalOptions = LayoutOptions.Center;
        // The "as" cast leaves the style null when the resource is not a Style.
        LinkTextView.Style = Microsoft.Maui.Controls.Application.Current.Resources["LinkDetailTextStyle"] as Style;

        // The label and the image each get their own recognizer with the same command and
        // parameter, so a tap on either one has the same effect.
        LinkTextView.GestureRecognizers.Add(new TapGestureRecognizer()
        {
            Command = LinkCommand,
            CommandParameter = link
        });

        var LinkSpreadArrowView = new Image
        {
            Source = "\uE98C"
        };

        /// Workaround for iOS. : On iOS, even though we set verticalOPtions and HorizontalOptions
        /// arrow image is positioned in the top. Using Margin below for workaround.
        if (DeviceInfo.Platform.Equals(DevicePlatform.iOS))
        {
            LinkSpreadArrowView.Margin = new Thickness(0, 0, 0, -3);
        }

        LinkSpreadArrowView.VerticalOptions = LayoutOptions.Center;
        LinkSpreadArrowView.HorizontalOptions = LayoutOptions.Start;

        LinkSpreadArrowView.GestureRecognizers.Add(new TapGestureRecognizer()
        {
            Command = LinkCommand,
            CommandParameter = link
        });

        // The arrow is placed before the text, and every row shares the same AutomationId.
        var stackLayout = new StackLayout
        {
            Spacing = 4,
            Orientation = StackOrientation.Horizontal,
            Children =
            {
                LinkSpreadArrowView,
                LinkTextView
            },
            AutomationId = AccessibilityLabels.LinksDetailsContainerId
        };

        return stackLayout;
    }
}
