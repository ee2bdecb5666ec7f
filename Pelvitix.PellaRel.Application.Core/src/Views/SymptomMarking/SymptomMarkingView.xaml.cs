/*
 * Builds the symptom-marking page in code. It shows a list bound to
 * SymptomMarkingQuestionType1Answers, with the question's text and description as its header and
 * next and cancel buttons, bound to view-model commands, as its footer. Styles, colours and
 * converters are found by key, and texts come from TranslateExtension.
 */
namespace Pelvitix.PellaRel.Application.Core.Views.SymptomMarking;

using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Pelvitix.PellaRel.Application.Core.Localization;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Graphics;

/// <summary>
/// The view for a symptom
/// </summary>
public partial class SymptomMarkingView : ContentPage
{
    /// <summary>
    /// Set to the page itself at the end of InitializeComponent.
    /// </summary>
    private SymptomMarkingView SymptomRecording;

    private Grid RootGrid;

    /// <summary>
    /// The list sits in the star row under an empty Auto row, so it takes the remaining height.
    /// </summary>
    private Grid AddSymptomDetailLayout;

    /// <summary>
    /// Initializes a new instance of the <see cref="SymptomMarkingView"/> class.
    /// </summary>
    public SymptomMarkingView()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Builds the page layout.
    /// </summary>
    [MemberNotNull(nameof(SymptomRecording))]
    [MemberNotNull(nameof(RootGrid))]
    [MemberNotNull(nameof(AddSymptomDetailLayout))]
    private void InitializeComponent()
    {
        var titleLabel = new Label
        {
            AutomationId = "",
            BackgroundColor = (Color)this.FindResource(""),
            HorizontalOptions = LayoutOptions.Fill,
            Padding = new Thickness(16),
        };
        titleLabel.SetBinding(VisualElement.StyleProperty, new Binding(Binding.SelfPath, converter: (IValueConverter)this.FindResource(""), converterParameter: ""));
        titleLabel.SetBinding(Label.TextProperty, new Binding(".", source: Translate("")));

        var dividerGrid = new Grid
        {
            RowSpacing = 0,
            Margin = new Thickness(0),
            HeightRequest = 10,
        };
        dividerGrid.Children.Add(new Border { Style = (Style)this.FindResource("") });

        var symptomImage = new Image
        {
            AutomationId = "",
            HeightRequest = 35,
            WidthRequest = 35,
            HorizontalOptions = LayoutOptions.Fill,
            VerticalOptions = LayoutOptions.Fill,
            Source = ImageSource.FromFile(""),
        };

        var symptomLabel = new Label
        {
            AutomationId = "",
            FontSize = 15,
            HorizontalOptions = LayoutOptions.Center,
            LineBreakMode = LineBreakMode.WordWrap,
            Text = (string)Translate(""),
            VerticalOptions = LayoutOptions.Center,
            VerticalTextAlignment = TextAlignment.Center,
            Margin = new OnPlatform<Thickness>
            {
                Platforms =
                {
                    new On { Platform = new List<string> { "" }, Value = "" },
                    new On { Platform = new List<string> { "" }, Value = "" },
                },
            },
        };
        symptomLabel.SetBinding(VisualElement.StyleProperty, new Binding(Binding.SelfPath, converter: (IValueConverter)this.FindResource(""), converterParameter: ""));

        var symptomButton = new ImageButton
        {
            Margin = new Thickness(3.5, 0, 0, 0),
            HeightRequest = 20,
            WidthRequest = 20,
            AutomationId = "",
            BackgroundColor = Colors.Transparent,
            Source = ImageSource.FromFile(""),
            VerticalOptions = LayoutOptions.Center,
        };
        symptomButton.SetBinding(ImageButton.CommandProperty, nameof(global::Pelvitix.PellaRel.Application.Core.ViewModels.SymptomMarking.SymptomMarkingViewModel.OpenEmergencyStatementCommand));

        var symptomHeaderGrid = new Grid
        {
            Margin = new Thickness(0, 0, 0, 0),
            Padding = new Thickness(16, 21),
            BackgroundColor = (Color)this.FindResource(""),
            HorizontalOptions = LayoutOptions.Fill,
            RowSpacing = 0,
            VerticalOptions = LayoutOptions.Fill,
            RowDefinitions = { new RowDefinition { Height = GridLength.Auto } },
            ColumnDefinitions =
            {
                new ColumnDefinition { Width = GridLength.Auto },
                new ColumnDefinition { Width = GridLength.Star },
                new ColumnDefinition { Width = GridLength.Auto },
            },
        };
        symptomHeaderGrid.Add(symptomImage, 0, 0);
        symptomHeaderGrid.Add(symptomLabel, 1, 0);
        symptomHeaderGrid.Add(symptomButton, 2, 0);

        var detailTitleLabel = new Label
        {
            AutomationId = "",
            FontAttributes = FontAttributes.Bold,
            Style = (Style)this.FindResource(""),
        };
        detailTitleLabel.SetBinding(Label.TextProperty, nameof(global::Pelvitix.PellaRel.Application.Core.ViewModels.SymptomMarking.SymptomMarkingViewModel.SymptomMarkingQuestionType1) + "." + nameof(global::Pelvitix.PellaRel.Domain.ClinicProvider.CareLink.PatientGateway.Models.SymptomMark.PatientSymptomsJournalQuestion.QuestionText));

        var detailValueLabel = new Label
        {
            AutomationId = "",
        };
        detailValueLabel.SetBinding(VisualElement.StyleProperty, new Binding(Binding.SelfPath, converter: (IValueConverter)this.FindResource(""), converterParameter: ""));
        detailValueLabel.SetBinding(Label.TextProperty, nameof(global::Pelvitix.PellaRel.Application.Core.ViewModels.SymptomMarking.SymptomMarkingViewModel.SymptomMarkingQuestionType1) + "." + nameof(global::Pelvitix.PellaRel.Domain.ClinicProvider.CareLink.PatientGateway.Models.SymptomMark.PatientSymptomsJournalQuestion.QuestionDescriptionText));

        var detailLayout = new VerticalStackLayout
        {
            Margin = new Thickness(16, 20, 15, 11),
            HorizontalOptions = LayoutOptions.Fill,
            Spacing = 0,
            VerticalOptions = LayoutOptions.End,
            Children = { detailTitleLabel, detailValueLabel },
        };

        var headerLayout = new VerticalStackLayout
        {
            HorizontalOptions = LayoutOptions.Fill,
            Spacing = 0,
            VerticalOptions = LayoutOptions.Fill,
            Children = { titleLabel, dividerGrid, symptomHeaderGrid, detailLayout },
        };

        var primaryButton = new Button
        {
            Margin = new Thickness(16, 30, 16, 0),
            AutomationId = "",
            HorizontalOptions = LayoutOptions.Fill,
        };
        primaryButton.SetBinding(Button.CommandProperty, nameof(global::Pelvitix.PellaRel.Application.Core.ViewModels.SymptomMarking.SymptomMarkingViewModel.NextStepCommand));
        primaryButton.SetBinding(VisualElement.StyleProperty, new Binding(Binding.SelfPath, converter: (IValueConverter)this.FindResource(""), converterParameter: ""));
        primaryButton.SetBinding(Button.TextProperty, new Binding(".", converter: (IValueConverter)this.FindResource(""), source: Translate("")));

        var secondaryButton = new Button
        {
            AutomationId = "",
            HorizontalOptions = LayoutOptions.Fill,
            Text = (string)Translate(""),
            Margin = new OnPlatform<Thickness>
            {
                Platforms =
                {
                    new On { Platform = new List<string> { "" }, Value = "" },
                    new On { Platform = new List<string> { "" }, Value = "" },
                },
            },
        };
        secondaryButton.SetBinding(Button.CommandProperty, nameof(global::Pelvitix.PellaRel.Application.Core.ViewModels.SymptomMarking.SymptomMarkingViewModel.CancelCommand));
        secondaryButton.SetBinding(VisualElement.StyleProperty, new Binding(Binding.SelfPath, converter: (IValueConverter)this.FindResource(""), converterParameter: ""));

        var footerLayout = new VerticalStackLayout
        {
            Spacing = 0,
            VerticalOptions = LayoutOptions.End,
            Children = { primaryButton, secondaryButton },
        };

        var symptomList = new ListView
        {
            FlowDirection = Device.FlowDirection,
            HasUnevenRows = true,
            HorizontalOptions = LayoutOptions.Fill,
            IsEnabled = true,
            SelectionMode = ListViewSelectionMode.None,
            SeparatorColor = (Color)this.FindResource(""),
            SeparatorVisibility = SeparatorVisibility.Default,
            VerticalOptions = LayoutOptions.Fill,
            Header = headerLayout,
            ItemTemplate = new DataTemplate(this.LoadSymptomRowTemplate),
            Footer = footerLayout,
        };
        AutomationProperties.SetIsInAccessibleTree(symptomList, false);
        symptomList.SetBinding(ListView.ItemsSourceProperty, nameof(global::Pelvitix.PellaRel.Application.Core.ViewModels.SymptomMarking.SymptomMarkingViewModel.SymptomMarkingQuestionType1Answers));

        this.AddSymptomDetailLayout = new Grid
        {
            HorizontalOptions = LayoutOptions.Fill,
            RowSpacing = 0,
            VerticalOptions = LayoutOptions.Fill,
            RowDefinitions =
            {
                new RowDefinition { Height = GridLength.Auto },
                new RowDefinition { Height = GridLength.Star },
            },
        };
        this.AddSymptomDetailLayout.Add(symptomList, 0, 1);

        this.RootGrid = new Grid
        {
            HorizontalOptions = LayoutOptions.Fill,
            VerticalOptions = LayoutOptions.Fill,
        };
        this.RootGrid.Add(this.AddSymptomDetailLayout);

        this.SymptomRecording = this;
        this.Content = this.RootGrid;
    }

    /// <summary>
    /// Looks up a resource on the page first, then on the application.
    /// </summary>
    private object FindResource(string key)
    {
        // Page resources win over application resources that share a key.
        if (this.Resources.TryGetValue(key, out object value) || Application.Current.Resources.TryGetValue(key, out value))
        {
            return value;
        }

        // With no match on either level, the caller receives null.
        return null;
    }

    /// <summary>
    /// Gets the localized value for a text key.
    /// </summary>
    private static object Translate(string key)
    {
        // ProvideValue is called with a null service provider.
        return ((IMarkupExtension)new TranslateExtension { Text = key }).ProvideValue(null);
    }
}
