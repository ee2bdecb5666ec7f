/*
 * Builds the symptom summary page in code: a header with a back button, a scrolling stack of
 * caption and value labels bound to the binding context, delete and add buttons, and a busy
 * overlay. Named elements are registered in the page's name scope and kept in fields. Styles,
 * colors and converters are looked up in page resources first, then in application resources. Text
 * comes from the translation extension.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Internals;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Graphics;
using System.Diagnostics.CodeAnalysis;

namespace Pelvitix.PellaRel.Application.Core.Views.SymptomMarking
{
	public partial class SymptomMarkSummaryView : ContentPage
	{
		/// <summary>
		/// The busy overlay is added to rootGrid after the summary layout, so it draws on top. Its
		/// InputTransparent is the inverse of IsBusy, so it blocks touches only while busy.
		/// </summary>
		[MemberNotNull("RootGrid")]
		[MemberNotNull("SymptomSummaryLayout")]
		[MemberNotNull("HomePanelStackLayout")]
		[MemberNotNull("SVSymptomSummary")]
		[MemberNotNull("SLSymptomSummary")]
		[MemberNotNull("LABOccurred")]
		[MemberNotNull("LABOccurredDate")]
		[MemberNotNull("LABRecordedSymptom")]
		[MemberNotNull("LABRecordedSymptomList")]
		[MemberNotNull("LABActivityLevel")]
		[MemberNotNull("LABActivityLevelResponse")]
		[MemberNotNull("LABWhatYouWereDoing")]
		[MemberNotNull("LABWhatYouWereDoingResponse")]
		private void InitializeComponent()
		{
			var headerRow = new RowDefinition();
			var contentRow = new RowDefinition();
			var navigationBarButton = new Pelvitix.PellaRel.Application.Core.Controls.NavigationBarButton();
			var homePanel = new Grid();
			var summaryTextLabel = new Label();
			var divider = new Border();
			var dividerGrid = new Grid();
			var occurredLabel = new Label();
			var occurredDateLabel = new Label();
			var recordedSymptomLabel = new Label();
			var recordedSymptomListLabel = new Label();
			var activityLevelLabel = new Label();
			var activityLevelResponseLabel = new Label();
			var whatYouWereDoingLabel = new Label();
			var whatYouWereDoingResponseLabel = new Label();
			var firstColumn = new ColumnDefinition();
			var secondColumn = new ColumnDefinition();
			var deleteButton = new Button();
			var addSymptomButton = new Button();
			var buttonsGrid = new Grid();
			var summaryStack = new StackLayout();
			var summaryScrollView = new ScrollView();
			var summaryLayout = new Grid();
			var activityIndicator = new ActivityIndicator();
			var busyOverlay = new Grid();
			var rootGrid = new Grid();

			INameScope nameScope = NameScope.GetNameScope(this) ?? new NameScope();
			NameScope.SetNameScope(this, nameScope);
			RegisterElementName(nameScope, "RootGrid", rootGrid);
			RegisterElementName(nameScope, "SymptomSummaryLayout", summaryLayout);
			RegisterElementName(nameScope, "HomePanelStackLayout", homePanel);
			RegisterElementName(nameScope, "SVSymptomSummary", summaryScrollView);
			RegisterElementName(nameScope, "SLSymptomSummary", summaryStack);
			RegisterElementName(nameScope, "LABOccurred", occurredLabel);
			RegisterElementName(nameScope, "LABOccurredDate", occurredDateLabel);
			RegisterElementName(nameScope, "LABRecordedSymptom", recordedSymptomLabel);
			RegisterElementName(nameScope, "LABRecordedSymptomList", recordedSymptomListLabel);
			RegisterElementName(nameScope, "LABActivityLevel", activityLevelLabel);
			RegisterElementName(nameScope, "LABActivityLevelResponse", activityLevelResponseLabel);
			RegisterElementName(nameScope, "LABWhatYouWereDoing", whatYouWereDoingLabel);
			RegisterElementName(nameScope, "LABWhatYouWereDoingResponse", whatYouWereDoingResponseLabel);

			RootGrid = rootGrid;
			SymptomSummaryLayout = summaryLayout;
			HomePanelStackLayout = homePanel;
			SVSymptomSummary = summaryScrollView;
			SLSymptomSummary = summaryStack;
			LABOccurred = occurredLabel;
			LABOccurredDate = occurredDateLabel;
			LABRecordedSymptom = recordedSymptomLabel;
			LABRecordedSymptomList = recordedSymptomListLabel;
			LABActivityLevel = activityLevelLabel;
			LABActivityLevelResponse = activityLevelResponseLabel;
			LABWhatYouWereDoing = whatYouWereDoingLabel;
			LABWhatYouWereDoingResponse = whatYouWereDoingResponseLabel;

			rootGrid.HorizontalOptions = LayoutOptions.Fill;
			rootGrid.VerticalOptions = LayoutOptions.Fill;

			summaryLayout.ColumnSpacing = 0;
			summaryLayout.HorizontalOptions = LayoutOptions.Fill;
			summaryLayout.RowSpacing = 0;
			summaryLayout.VerticalOptions = LayoutOptions.Fill;
			headerRow.Height = GridLength.Auto;
			summaryLayout.RowDefinitions.Add(headerRow);
			contentRow.Height = GridLength.Star;
			summaryLayout.RowDefinitions.Add(contentRow);

			homePanel.BackgroundColor = (Color)FindResource("ThreeColorGray");
			homePanel.Style = (Style)FindResource("NavigationHeaderStyle");
			navigationBarButton.BackTextColor = (Color)FindResource("PellaRelGray");
			navigationBarButton.SetValue(Pelvitix.PellaRel.Application.Core.Controls.NavigationBarButton.IsBackButtonProperty, true);
			navigationBarButton.SetValue(Pelvitix.PellaRel.Application.Core.Controls.NavigationBarButton.NavigationAutomationIdProperty, "SymptomMarkSummaryTitle");
			navigationBarButton.SetBinding(Pelvitix.PellaRel.Application.Core.Controls.NavigationBarButton.NavigationCommandProperty, new Binding(nameof(global::Pelvitix.PellaRel.Application.Core.ViewModels.SymptomMarking.SymptomMarkSummaryViewModel.BackButtonCommand)));
			navigationBarButton.NavigationText = Translate("SymptomMarkSummaryTitle");
			homePanel.Children.Add(navigationBarButton);
			summaryLayout.Children.Add(homePanel);

			Grid.SetRow(summaryScrollView, 1);
			summaryStack.Spacing = 0;
			summaryStack.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsSummaryVisible"));

			summaryTextLabel.Padding = new Thickness(16);
			summaryTextLabel.BackgroundColor = (Color)FindResource("ThreeColorGray");
			summaryTextLabel.HorizontalOptions = LayoutOptions.Fill;
			summaryTextLabel.AutomationId = "SMSTextLabelId.Text";
			summaryTextLabel.SetBinding(VisualElement.StyleProperty, CreateStyleBinding("DescriptiveMediumText-Regular-Gray500"));
			summaryTextLabel.SetBinding(Label.TextProperty, new Binding(".", source: Translate("SymptomMarkSummaryTimeFormat")));
			summaryStack.Children.Add(summaryTextLabel);

			dividerGrid.RowSpacing = 0;
			dividerGrid.Margin = new Thickness(0);
			dividerGrid.HeightRequest = 10;
			divider.Style = (Style)FindResource("Divider-Medium-NoMargin");
			dividerGrid.Children.Add(divider);
			summaryStack.Children.Add(dividerGrid);

			occurredLabel.Margin = new Thickness(16, 16, 16, 0);
			occurredLabel.AutomationId = "SymptomJournalOccuredTag";
			occurredLabel.HorizontalOptions = LayoutOptions.Start;
			occurredLabel.SetBinding(VisualElement.StyleProperty, CreateStyleBinding("LabelStyle-16Bold-Sky600"));
			occurredLabel.Text = Translate("SymptomJournalOccuredTag");
			summaryStack.Children.Add(occurredLabel);

			occurredDateLabel.Margin = new Thickness(16, 5, 16, 0);
			occurredDateLabel.AutomationId = "SMSTextLabelId.OccurredDateOccuredDate";
			occurredDateLabel.HorizontalOptions = LayoutOptions.Start;
			occurredDateLabel.SetBinding(VisualElement.StyleProperty, CreateStyleBinding("LabelStyle-16Black"));
			occurredDateLabel.SetBinding(Label.TextProperty, new Binding("DisplayOccuredDate"));
			summaryStack.Children.Add(occurredDateLabel);

			recordedSymptomLabel.Margin = new Thickness(16, 16, 16, 0);
			recordedSymptomLabel.AutomationId = "SMSTextLabelId.RecordedSymptom.Text";
			recordedSymptomLabel.HorizontalOptions = LayoutOptions.Start;
			recordedSymptomLabel.SetBinding(VisualElement.StyleProperty, CreateStyleBinding("LabelStyle-16Bold-Sky600"));
			recordedSymptomLabel.Text = Translate("SymptomMarkRecordedSymptom");
			summaryStack.Children.Add(recordedSymptomLabel);

			recordedSymptomListLabel.Margin = new Thickness(16, 5, 16, 0);
			recordedSymptomListLabel.AutomationId = "SMSTextLabelId.RecordedSymptomList";
			recordedSymptomListLabel.HorizontalOptions = LayoutOptions.Start;
			recordedSymptomListLabel.SetBinding(VisualElement.StyleProperty, CreateStyleBinding("LabelStyle-16Black"));
			recordedSymptomListLabel.SetBinding(Label.TextProperty, new Binding("SymptomDisplayName"));
			summaryStack.Children.Add(recordedSymptomListLabel);

			activityLevelLabel.Margin = new Thickness(16, 16, 16, 0);
			activityLevelLabel.AutomationId = "SymptomMarkActivityLevel";
			activityLevelLabel.HorizontalOptions = LayoutOptions.Start;
			activityLevelLabel.SetBinding(VisualElement.StyleProperty, CreateStyleBinding("LabelStyle-16Bold-Sky600"));
			activityLevelLabel.Text = Translate("SymptomMarkActivityLevel");
			summaryStack.Children.Add(activityLevelLabel);

			activityLevelResponseLabel.Margin = new Thickness(16, 5, 16, 0);
			activityLevelResponseLabel.AutomationId = "SMSTextLabelId.ActivityLevelResponse";
			activityLevelResponseLabel.HorizontalOptions = LayoutOptions.Start;
			activityLevelResponseLabel.SetBinding(VisualElement.StyleProperty, CreateStyleBinding("LabelStyle-16Black"));
			activityLevelResponseLabel.SetBinding(Label.TextProperty, new Binding("ActivityLevelResponse"));
			summaryStack.Children.Add(activityLevelResponseLabel);

			whatYouWereDoingLabel.Margin = new Thickness(16, 16, 16, 0);
			whatYouWereDoingLabel.AutomationId = "SymptomMarkWhatYouWereDoing";
			whatYouWereDoingLabel.HorizontalOptions = LayoutOptions.Start;
			whatYouWereDoingLabel.SetBinding(VisualElement.StyleProperty, CreateStyleBinding("LabelStyle-16Bold-Sky600"));
			whatYouWereDoingLabel.Text = Translate("SymptomMarkWhatYouWereDoing");
			summaryStack.Children.Add(whatYouWereDoingLabel);

			whatYouWereDoingResponseLabel.Margin = new Thickness(16, 5, 16, 0);
			whatYouWereDoingResponseLabel.AutomationId = "SMSTextLabelId.WhatYouWereDoingResponse";
			whatYouWereDoingResponseLabel.HorizontalOptions = LayoutOptions.Start;
			whatYouWereDoingResponseLabel.SetBinding(VisualElement.StyleProperty, CreateStyleBinding("LabelStyle-16Black"));
			whatYouWereDoingResponseLabel.SetBinding(Label.TextProperty, new Binding("WhatYouWereDoingResponse"));
			summaryStack.Children.Add(whatYouWereDoingResponseLabel);

			buttonsGrid.Margin = new Thickness(40, 20, 40, 30);
			buttonsGrid.VerticalOptions = LayoutOptions.EndAndExpand;
			firstColumn.Width = GridLength.Star;
			buttonsGrid.ColumnDefinitions.Add(firstColumn);
			secondColumn.Width = GridLength.Star;
			buttonsGrid.ColumnDefinitions.Add(secondColumn);

			Grid.SetColumn(deleteButton, 0);
			deleteButton.AutomationId = "SummaryDeleteRecord";
			deleteButton.SetBinding(Button.CommandProperty, new Binding("DeleteCommand"));
			deleteButton.HorizontalOptions = LayoutOptions.Start;
			deleteButton.SetBinding(VisualElement.StyleProperty, CreateStyleBinding("BtnTransparentWithBorders"));
			deleteButton.SetBinding(Button.TextProperty, new Binding(".", BindingMode.Default, (IValueConverter)FindResource("TextToUpperConverter"), source: Translate("SummaryDeleteRecord")));
			deleteButton.TextColor = (Color)FindResource("PellaRelGray");
			deleteButton.Effects.Add(new Pelvitix.PellaRel.Application.Core.Effects.TransparentBackgroundButtonEffect());
			buttonsGrid.Children.Add(deleteButton);

			Grid.SetColumn(addSymptomButton, 1);
			addSymptomButton.AutomationId = "SummaryAddSymptom";
			addSymptomButton.SetBinding(Button.CommandProperty, new Binding("AddSymptomCommand"));
			addSymptomButton.HorizontalOptions = LayoutOptions.End;
			addSymptomButton.SetBinding(VisualElement.StyleProperty, CreateStyleBinding("BtnTransparentWithBorders"));
			addSymptomButton.SetBinding(Button.TextProperty, new Binding(".", BindingMode.Default, (IValueConverter)FindResource("TextToUpperConverter"), source: Translate("SummaryAddSymptom")));
			addSymptomButton.TextColor = (Color)FindResource("PellaRelGray");
			addSymptomButton.Effects.Add(new Pelvitix.PellaRel.Application.Core.Effects.TransparentBackgroundButtonEffect());
			buttonsGrid.Children.Add(addSymptomButton);

			summaryStack.Children.Add(buttonsGrid);
			summaryScrollView.Content = summaryStack;
			summaryLayout.Children.Add(summaryScrollView);
			rootGrid.Children.Add(summaryLayout);

			Grid.SetRow(busyOverlay, 0);
			busyOverlay.HorizontalOptions = LayoutOptions.Fill;
			busyOverlay.SetBinding(VisualElement.InputTransparentProperty, new Binding("IsBusy", BindingMode.Default, (IValueConverter)FindResource("InvertedBooleanConverter")));
			busyOverlay.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsBusy"));
			busyOverlay.VerticalOptions = LayoutOptions.Fill;

			Grid.SetColumn(activityIndicator, 0);
			activityIndicator.HeightRequest = 44;
			activityIndicator.HorizontalOptions = LayoutOptions.Center;
			activityIndicator.SetBinding(VisualElement.IsEnabledProperty, new Binding("IsBusy"));
			activityIndicator.SetBinding(ActivityIndicator.IsRunningProperty, new Binding("IsBusy"));
			activityIndicator.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsBusy"));
			activityIndicator.Style = (Style)FindResource("ActivityIndicatorStyle");
			activityIndicator.VerticalOptions = LayoutOptions.Start;
			busyOverlay.Children.Add(activityIndicator);
			rootGrid.Children.Add(busyOverlay);

			Content = rootGrid;
		}

		private BindingBase CreateStyleBinding(string styleParameter)
		{
			// Every label and button style follows IsLargeFont, and the converter receives the
			// style key as its parameter.
			return new Binding("IsLargeFont", BindingMode.Default, (IValueConverter)FindResource("BooleanToStyleConverter"), styleParameter);
		}

		private object? FindResource(string key)
		{
			if (Resources.TryGetValue(key, out var value))
				return value;
			var application = Microsoft.Maui.Controls.Application.Current;
			if (application != null && application.Resources.TryGetValue(key, out value))
				return value;
			// A key missing from both dictionaries gives null, and the casts at the call sites
			// pass that null on.
			return null;
		}

		private static string Translate(string key)
		{
			var extension = new Pelvitix.PellaRel.Application.Core.Localization.TranslateExtension { Text = key };
			// ProvideValue is called here with no service provider.
			return (string)((IMarkupExtension)extension).ProvideValue(null!);
		}

		private static void RegisterElementName(INameScope nameScope, string name, Element element)
		{
			nameScope.RegisterName(name, element);
			// A StyleId that is already set is kept; only a null one takes the registered name.
			if (element.StyleId == null)
				element.StyleId = name;
		}
	}
}
