/*
 * Builds the journal entry summary page in code: InitializeComponent creates the controls,
 * registers five named elements and assigns them to the page's fields, then nests a navigation
 * header row above a scroll area whose labels and buttons bind to the view model. Styles and
 * colours come from FindStaticResource, captions from Translate.
 */
#pragma warning disable
using System.Collections.Generic;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Shapes;
using Microsoft.Maui;
using Microsoft.Maui.Layouts;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Controls.Internals;
namespace Pelvitix.PellaRel.Application.Core.Views.SymptomJournal
{
    [global::Microsoft.Maui.Controls.Xaml.XamlFilePath("Views\\SymptomJournal\\SymptomSummaryView.xaml")]
    public partial class SymptomSummaryView : global::Microsoft.Maui.Controls.ContentPage
    {
        private void InitializeComponent()
        {
            var backButtonImageConverter = new global::Pelvitix.PellaRel.Application.Core.Converters.BackButtonImageConverter();
            var resources = new ResourceDictionary();

            var rootGrid = new Grid();
            var summaryLayout = new Grid();
            var homeLayout = new Grid();
            var navigationButton = new global::Pelvitix.PellaRel.Application.Core.Controls.NavigationBarButton();
            var pageScroll = new ScrollView();
            var contentGrid = new Grid();
            var headerLayout = new HorizontalStackLayout();
            var headerLabel = new Label();
            var headerBorder = new Border();
            var bodyGrid = new Grid();
            var detailsLayout = new VerticalStackLayout();
            var titleLabel = new Label();
            var summaryLabel = new Label();
            var symptomsHeaderLabel = new Label();
            var selectedSymptomList = new Label();
            var detailsHeaderLabel = new Label();
            var detailsLabel = new Label();
            var buttonLayout = new VerticalStackLayout();
            var primaryButton = new Button();
            var secondaryButtonGrid = new Grid();
            var leftButton = new Button();
            var rightButton = new Button();

            var nameScope = NameScope.GetNameScope(this) ?? new NameScope();
            NameScope.SetNameScope(this, nameScope);
            RegisterElementName(nameScope, "RootGrid", rootGrid);
            RegisterElementName(nameScope, "SymptomSummaryLayout", summaryLayout);
            RegisterElementName(nameScope, "HomeLayout", homeLayout);
            RegisterElementName(nameScope, "PageScroll", pageScroll);
            RegisterElementName(nameScope, "SelectedSymptomList", selectedSymptomList);

            RootGrid = rootGrid;
            SymptomSummaryLayout = summaryLayout;
            HomeLayout = homeLayout;
            PageScroll = pageScroll;
            SelectedSymptomList = selectedSymptomList;

            Resources = resources;
            resources.Add("", backButtonImageConverter);
            Resources = resources;

            rootGrid.HorizontalOptions = LayoutOptions.Fill;
            rootGrid.VerticalOptions = LayoutOptions.Fill;

            summaryLayout.HorizontalOptions = LayoutOptions.Fill;
            summaryLayout.VerticalOptions = LayoutOptions.Fill;
            summaryLayout.RowSpacing = 0d;
            summaryLayout.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            summaryLayout.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

            homeLayout.AutomationId = "";
            homeLayout.Style = FindStaticResource("") as Style;

            navigationButton.BackgroundColor = FindStaticResource("") as Color;
            navigationButton.BackTextColor = FindStaticResource("") as Color;
            navigationButton.NavigationText = (string)Translate("");
            navigationButton.SetValue(global::Pelvitix.PellaRel.Application.Core.Controls.NavigationBarButton.NavigationAutomationIdProperty, "");
            navigationButton.SetBinding(global::Pelvitix.PellaRel.Application.Core.Controls.NavigationBarButton.NavigationCommandProperty, new Binding(nameof(global::Pelvitix.PellaRel.Application.Core.ViewModels.SymptomJournal.SymptomSummaryViewModel.BackButtonCommand)));
            navigationButton.SetValue(global::Pelvitix.PellaRel.Application.Core.Controls.NavigationBarButton.IsBackButtonProperty, true);
            homeLayout.Children.Add(navigationButton);
            summaryLayout.Children.Add(homeLayout);

            Grid.SetRow(pageScroll, 1);
            pageScroll.VerticalOptions = LayoutOptions.Fill;

            contentGrid.VerticalOptions = LayoutOptions.Fill;
            contentGrid.RowSpacing = 0d;
            contentGrid.HorizontalOptions = LayoutOptions.Fill;
            contentGrid.SetBinding(VisualElement.IsVisibleProperty, new Binding(nameof(global::Pelvitix.PellaRel.Application.Core.ViewModels.SymptomJournal.SymptomSummaryViewModel.IsLayoutRefreshed)));
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

            Grid.SetRow(headerLayout, 0);
            headerLayout.Padding = new Thickness(16d);
            headerLayout.BackgroundColor = FindStaticResource("") as Color;
            headerLayout.HorizontalOptions = LayoutOptions.Fill;
            headerLayout.Spacing = 0d;

            headerLabel.AutomationId = "";
            headerLabel.Text = (string)Translate("");
            headerLabel.SetBinding(VisualElement.StyleProperty, new Binding(Binding.SelfPath, converter: FindStaticResource("") as IValueConverter, converterParameter: ""));
            headerLabel.LineBreakMode = LineBreakMode.WordWrap;
            headerLayout.Children.Add(headerLabel);
            contentGrid.Children.Add(headerLayout);

            Grid.SetRow(headerBorder, 1);
            headerBorder.Style = FindStaticResource("") as Style;
            contentGrid.Children.Add(headerBorder);

            bodyGrid.RowDefinitions = new RowDefinitionCollection(new RowDefinition(GridLength.Star), new RowDefinition(GridLength.Auto));
            Grid.SetRow(bodyGrid, 2);
            bodyGrid.HorizontalOptions = LayoutOptions.Fill;

            Grid.SetRow(detailsLayout, 0);

            titleLabel.AutomationId = "";
            titleLabel.Text = (string)Translate("");
            titleLabel.SetBinding(VisualElement.StyleProperty, new Binding(Binding.SelfPath, converter: FindStaticResource("") as IValueConverter, converterParameter: ""));
            titleLabel.Margin = new Thickness(16d, 30d, 16d, 0d);
            detailsLayout.Children.Add(titleLabel);

            summaryLabel.SetBinding(Label.TextProperty, new Binding(nameof(global::Pelvitix.PellaRel.Application.Core.ViewModels.SymptomJournal.SymptomSummaryViewModel.SymptomOccurredDateTime)));
            summaryLabel.HorizontalOptions = LayoutOptions.Start;
            summaryLabel.Style = FindStaticResource("") as Style;
            summaryLabel.Margin = new Thickness(16d, 0d, 16d, 24d);
            summaryLabel.LineHeight = 1.4;
            Grid.SetColumnSpan(summaryLabel, 2);
            detailsLayout.Children.Add(summaryLabel);

            symptomsHeaderLabel.AutomationId = "";
            symptomsHeaderLabel.Text = (string)Translate("");
            symptomsHeaderLabel.SetBinding(VisualElement.StyleProperty, new Binding(Binding.SelfPath, converter: FindStaticResource("") as IValueConverter, converterParameter: ""));
            symptomsHeaderLabel.Margin = new Thickness(16d, 0d, 16d, 0d);
            detailsLayout.Children.Add(symptomsHeaderLabel);

            selectedSymptomList.SetBinding(Label.TextProperty, new Binding("SelectedSymptomList"));
            selectedSymptomList.SetBinding(VisualElement.StyleProperty, new Binding(Binding.SelfPath, converter: FindStaticResource("") as IValueConverter, converterParameter: ""));
            selectedSymptomList.LineHeight = 1.4;
            selectedSymptomList.HorizontalOptions = LayoutOptions.Start;
            selectedSymptomList.VerticalOptions = LayoutOptions.Fill;
            selectedSymptomList.Margin = new Thickness(16d, 0d, 16d, 24d);
            detailsLayout.Children.Add(selectedSymptomList);

            detailsHeaderLabel.AutomationId = "";
            detailsHeaderLabel.Text = (string)Translate("");
            detailsHeaderLabel.SetBinding(VisualElement.StyleProperty, new Binding(Binding.SelfPath, converter: FindStaticResource("") as IValueConverter, converterParameter: ""));
            detailsHeaderLabel.Margin = new Thickness(16d, 0d, 16d, 0d);
            detailsLayout.Children.Add(detailsHeaderLabel);

            detailsLabel.SetBinding(Label.TextProperty, new Binding(nameof(global::Pelvitix.PellaRel.Application.Core.ViewModels.SymptomJournal.SymptomSummaryViewModel.AdditionalNote)));
            detailsLabel.HorizontalOptions = LayoutOptions.Start;
            detailsLabel.SetBinding(VisualElement.StyleProperty, new Binding(Binding.SelfPath, converter: FindStaticResource("") as IValueConverter, converterParameter: ""));
            detailsLabel.LineHeight = 1.4;
            detailsLabel.LineBreakMode = LineBreakMode.WordWrap;
            detailsLabel.Margin = new Thickness(16d, 0d, 16d, 24d);
            detailsLayout.Children.Add(detailsLabel);
            bodyGrid.Children.Add(detailsLayout);

            Grid.SetRow(buttonLayout, 1);
            buttonLayout.VerticalOptions = LayoutOptions.End;
            buttonLayout.Margin = new Thickness(0d, 20d, 0d, 0d);

            primaryButton.AutomationId = "";
            primaryButton.SetBinding(Button.TextProperty, new Binding(".", source: Translate(""), converter: FindStaticResource("") as IValueConverter));
            primaryButton.SetBinding(VisualElement.StyleProperty, new Binding(Binding.SelfPath, converter: FindStaticResource("") as IValueConverter, converterParameter: ""));
            primaryButton.HorizontalOptions = LayoutOptions.Fill;
            primaryButton.HeightRequest = 56d;
            primaryButton.Margin = new Thickness(20d, 0d, 20d, 0d);
            primaryButton.SetBinding(Button.CommandProperty, new Binding(nameof(global::Pelvitix.PellaRel.Application.Core.ViewModels.SymptomJournal.SymptomSummaryViewModel.DeleteSymptomCommand)));
            buttonLayout.Children.Add(primaryButton);

            secondaryButtonGrid.ColumnDefinitions = new ColumnDefinitionCollection(new ColumnDefinition(GridLength.Star), new ColumnDefinition(GridLength.Star));
            var secondaryButtonGridMargin = new OnPlatform<Thickness>();
            secondaryButtonGridMargin.Platforms.Add(new On { Platform = new List<string> { "" }, Value = "" });
            secondaryButtonGridMargin.Platforms.Add(new On { Platform = new List<string> { "" }, Value = "" });
            secondaryButtonGrid.Margin = secondaryButtonGridMargin;

            leftButton.AutomationId = "";
            leftButton.SetBinding(Button.TextProperty, new Binding(".", source: Translate(""), converter: FindStaticResource("") as IValueConverter));
            leftButton.SetBinding(VisualElement.StyleProperty, new Binding(Binding.SelfPath, converter: FindStaticResource("") as IValueConverter, converterParameter: ""));
            Grid.SetColumn(leftButton, 0);
            leftButton.HorizontalOptions = LayoutOptions.Start;
            leftButton.SetBinding(Button.CommandProperty, new Binding(nameof(global::Pelvitix.PellaRel.Application.Core.ViewModels.SymptomJournal.SymptomSummaryViewModel.PreviousSymptomCommand)));
            secondaryButtonGrid.Children.Add(leftButton);

            rightButton.AutomationId = "";
            rightButton.SetBinding(Button.TextProperty, new Binding(".", source: Translate(""), converter: FindStaticResource("") as IValueConverter));
            rightButton.HorizontalOptions = LayoutOptions.End;
            Grid.SetColumn(rightButton, 1);
            rightButton.SetBinding(VisualElement.StyleProperty, new Binding(Binding.SelfPath, converter: FindStaticResource("") as IValueConverter, converterParameter: ""));
            rightButton.SetBinding(Button.CommandProperty, new Binding(nameof(global::Pelvitix.PellaRel.Application.Core.ViewModels.SymptomJournal.SymptomSummaryViewModel.NextSymptomCommand)));
            secondaryButtonGrid.Children.Add(rightButton);

            buttonLayout.Children.Add(secondaryButtonGrid);
            bodyGrid.Children.Add(buttonLayout);
            contentGrid.Children.Add(bodyGrid);
            pageScroll.Content = contentGrid;
            summaryLayout.Children.Add(pageScroll);
            rootGrid.Children.Add(summaryLayout);
            Content = rootGrid;
        }

        private static void RegisterElementName(INameScope nameScope, string name, Element element)
        {
            nameScope.RegisterName(name, element);
            // Keeps any StyleId already set; otherwise the registered name becomes the StyleId.
            if (element.StyleId == null)
            {
                element.StyleId = name;
            }
        }

        private object FindStaticResource(string key)
        {
            // Page resources are searched before the application's; a key in neither yields null.
            if (Resources.TryGetValue(key, out var value) || global::Microsoft.Maui.Controls.Application.Current.Resources.TryGetValue(key, out value))
            {
                return value;
            }
            return null;
        }

        private static object Translate(string key)
        {
            return ((IMarkupExtension)new global::Pelvitix.PellaRel.Application.Core.Localization.TranslateExtension { Text = key }).ProvideValue(null);
        }
    }
}
