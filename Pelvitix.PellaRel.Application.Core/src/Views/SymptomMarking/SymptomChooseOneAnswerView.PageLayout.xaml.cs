/*
 * Builds the choose-one question page in code. It has a back button and an answer list whose
 * header shows the question with an info button and whose footer holds next and cancel buttons.
 * Rows come from ItemTemplateLoader with this page as root, and all bindings resolve against
 * BindingContext.
 */
using Pelvitix.PellaRel.Application.Core.Controls;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using System.Diagnostics.CodeAnalysis;
using Pelvitix.PellaRel.Domain.ClinicProvider.CareLink.PatientGateway.Models.SymptomMark;
using VM = Pelvitix.PellaRel.Application.Core.ViewModels.SymptomMarking.SymptomChooseOneAnswerViewModel;

namespace Pelvitix.PellaRel.Application.Core.Views.SymptomMarking;
public partial class SymptomChooseOneAnswerView : ContentPage
{
    [MemberNotNull("SymptomRecording", "RootGrid", "AddSymptomDetailLayout", "HomePanelStackLayout", "ListView")]
    private void InitializeComponent()
    {
        SymptomRecording = this;

        RootGrid = new Grid
        {
            HorizontalOptions = LayoutOptions.Fill,
            VerticalOptions = LayoutOptions.Fill
        };

        var mainGrid = new Grid
        {
            HorizontalOptions = LayoutOptions.Fill,
            VerticalOptions = LayoutOptions.Fill
        };

        AddSymptomDetailLayout = new Grid
        {
            HorizontalOptions = LayoutOptions.Fill,
            RowSpacing = 0,
            VerticalOptions = LayoutOptions.Fill
        };
        AddSymptomDetailLayout.RowDefinitions.Add(new RowDefinition(GridLength.Auto));
        AddSymptomDetailLayout.RowDefinitions.Add(new RowDefinition(GridLength.Star));

        HomePanelStackLayout = new Grid();
        var navigationBarButton = new NavigationBarButton();
        navigationBarButton.SetValue(NavigationBarButton.IsBackButtonProperty, true);
        navigationBarButton.SetBinding(NavigationBarButton.NavigationCommandProperty, new Binding(nameof(VM.BackButtonCommand)));
        HomePanelStackLayout.Children.Add(navigationBarButton);
        AddSymptomDetailLayout.Children.Add(HomePanelStackLayout);

        ListView = new EducationListView
        {
            FlowDirection = Device.FlowDirection,
            HasUnevenRows = true,
            HorizontalOptions = LayoutOptions.Fill,
            IsEnabled = true,
            SelectionMode = ListViewSelectionMode.None,
            SeparatorVisibility = SeparatorVisibility.None,
            VerticalOptions = LayoutOptions.Fill
        };
        Grid.SetRow(ListView, 1);
        ListView.SetBinding(ItemsView<Cell>.ItemsSourceProperty, new Binding(nameof(VM.SymptomMarkingQuestionType2Answers)));
        AutomationProperties.SetIsInAccessibleTree(ListView, true);

        var headerLayout = new VerticalStackLayout
        {
            HorizontalOptions = LayoutOptions.Fill,
            Spacing = 0,
            VerticalOptions = LayoutOptions.Fill
        };

        var titleLabel = new Label
        {
            HorizontalOptions = LayoutOptions.Fill,
            Padding = new Thickness(16)
        };
        headerLayout.Children.Add(titleLabel);

        var dividerGrid = new Grid
        {
            RowSpacing = 0,
            Margin = new Thickness(0),
            HeightRequest = 10
        };
        dividerGrid.Children.Add(new Border());
        headerLayout.Children.Add(dividerGrid);

        var questionGrid = new Grid
        {
            Padding = new Thickness(16, 18),
            HorizontalOptions = LayoutOptions.Fill,
            RowSpacing = 0,
            VerticalOptions = LayoutOptions.Fill
        };
        questionGrid.RowDefinitions.Add(new RowDefinition(GridLength.Auto));
        questionGrid.ColumnDefinitions.Add(new ColumnDefinition(GridLength.Auto));
        questionGrid.ColumnDefinitions.Add(new ColumnDefinition(GridLength.Star));
        questionGrid.ColumnDefinitions.Add(new ColumnDefinition(GridLength.Auto));

        var questionImage = new Image
        {
            HeightRequest = 35,
            HorizontalOptions = LayoutOptions.Fill,
            VerticalOptions = LayoutOptions.Fill,
            WidthRequest = 35
        };
        Grid.SetRow(questionImage, 0);
        Grid.SetColumn(questionImage, 0);
        questionGrid.Children.Add(questionImage);

        var questionLabel = new Label
        {
            FontSize = 15,
            HorizontalOptions = LayoutOptions.Center,
            LineBreakMode = LineBreakMode.WordWrap,
            VerticalOptions = LayoutOptions.Center,
            VerticalTextAlignment = TextAlignment.Center
        };
        Grid.SetRow(questionLabel, 0);
        Grid.SetColumn(questionLabel, 1);
        questionLabel.SetBinding(Label.TextProperty, new Binding(nameof(VM.SymptomMarkingQuestionType2) + "." + nameof(PatientSymptomsJournalQuestion.QuestionText)));
        questionGrid.Children.Add(questionLabel);

        var infoButton = new ImageButton
        {
            Margin = new Thickness(3.5, 0, 0, 0),
            WidthRequest = 20,
            HeightRequest = 20,
            BackgroundColor = Colors.Transparent,
            VerticalOptions = LayoutOptions.Center
        };
        Grid.SetRow(infoButton, 0);
        Grid.SetColumn(infoButton, 2);
        infoButton.SetBinding(ImageButton.CommandProperty, new Binding(nameof(VM.OpenEmergencyStatementCommand)));
        questionGrid.Children.Add(infoButton);
        headerLayout.Children.Add(questionGrid);

        var detailLayout = new VerticalStackLayout
        {
            Margin = new Thickness(16, 20, 16, 11),
            HorizontalOptions = LayoutOptions.Fill,
            VerticalOptions = LayoutOptions.End
        };
        var detailTitleLabel = new Label
        {
            FontAttributes = FontAttributes.None
        };
        detailLayout.Children.Add(detailTitleLabel);
        var detailTextLabel = new Label();
        detailLayout.Children.Add(detailTextLabel);
        headerLayout.Children.Add(detailLayout);

        ListView.Header = headerLayout;
        ListView.ItemTemplate = new DataTemplate(new ItemTemplateLoader { root = this }.LoadDataTemplate);

        var footerLayout = new VerticalStackLayout
        {
            Spacing = 0,
            VerticalOptions = LayoutOptions.End
        };
        var primaryButton = new Button
        {
            Margin = new Thickness(16, 30, 16, 0),
            HorizontalOptions = LayoutOptions.Fill
        };
        primaryButton.SetBinding(Button.CommandProperty, new Binding(nameof(VM.NextStepCommand)));
        footerLayout.Children.Add(primaryButton);
        var secondaryButton = new Button
        {
            HorizontalOptions = LayoutOptions.Fill
        };
        secondaryButton.SetBinding(Button.CommandProperty, new Binding(nameof(VM.CancelCommand)));
        footerLayout.Children.Add(secondaryButton);
        ListView.Footer = footerLayout;

        AddSymptomDetailLayout.Children.Add(ListView);
        mainGrid.Children.Add(AddSymptomDetailLayout);

        var overlayLayout = new AbsoluteLayout
        {
            ClassId = "",
            HorizontalOptions = LayoutOptions.Fill,
            VerticalOptions = LayoutOptions.Fill
        };
        mainGrid.Children.Add(overlayLayout);
        RootGrid.Children.Add(mainGrid);

        Content = RootGrid;
    }
}
