/*
 * Builds the symptom summary page in code: a navigation bar row above a scrollable stack of
 * heading and value labels with edit and save buttons, plus a busy overlay. Text and commands bind
 * to the page's binding context by property name. The overlay is added to the root grid last, so
 * it draws on top, and it blocks taps only while IsBusy is true.
 */
namespace Pelvitix.PellaRel.Application.Core.Views.SymptomMarking;

public partial class SymptomMarkSummaryView : global::Microsoft.Maui.Controls.ContentPage
{

	/// <summary>
	/// The MemberNotNull attributes promise that the listed fields are set on return. Each one is
	/// created and registered in the page's name scope before layout, so the names can be looked up
	/// and each element's StyleId is filled when it was unset.
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Maui.Controls.SourceGen", "1.0.0.0")]
	[global::System.Diagnostics.CodeAnalysis.MemberNotNullAttribute("RootGrid")]
	[global::System.Diagnostics.CodeAnalysis.MemberNotNullAttribute("SymptomSummaryLayout")]
	[global::System.Diagnostics.CodeAnalysis.MemberNotNullAttribute("HomePanelStackLayout")]
	[global::System.Diagnostics.CodeAnalysis.MemberNotNullAttribute("SVSymptomSummary")]
	[global::System.Diagnostics.CodeAnalysis.MemberNotNullAttribute("SLSymptomSummary")]
	[global::System.Diagnostics.CodeAnalysis.MemberNotNullAttribute("LABOccurred")]
	[global::System.Diagnostics.CodeAnalysis.MemberNotNullAttribute("LABOccurredDate")]
	[global::System.Diagnostics.CodeAnalysis.MemberNotNullAttribute("LABRecordedSymptom")]
	[global::System.Diagnostics.CodeAnalysis.MemberNotNullAttribute("LABRecordedSymptomList")]
	[global::System.Diagnostics.CodeAnalysis.MemberNotNullAttribute("LABActivityLevel")]
	[global::System.Diagnostics.CodeAnalysis.MemberNotNullAttribute("LABActivityLevelResponse")]
	[global::System.Diagnostics.CodeAnalysis.MemberNotNullAttribute("LABWhatYouWereDoing")]
	[global::System.Diagnostics.CodeAnalysis.MemberNotNullAttribute("LABWhatYouWereDoingResponse")]
	private void InitializeComponent()
	{
		object StaticResource(string key) => global::Microsoft.Maui.Controls.Application.Current.Resources[key];

		string Translate(string key) => (string)((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)new global::Pelvitix.PellaRel.Application.Core.Localization.TranslateExtension { Text = key }).ProvideValue(null);

		global::Microsoft.Maui.Controls.Binding StyleBinding(string styleName) => new global::Microsoft.Maui.Controls.Binding("TextColor", global::Microsoft.Maui.Controls.BindingMode.Default, (global::Microsoft.Maui.Controls.IValueConverter)StaticResource("SetHexColorToActiveLabelStyleConverter"), styleName);

		global::Microsoft.Maui.Controls.Binding TranslatedTextBinding(string key, global::Microsoft.Maui.Controls.IValueConverter converter) => new global::Microsoft.Maui.Controls.Binding(".", global::Microsoft.Maui.Controls.BindingMode.Default, converter, null, null, Translate(key));

		global::Microsoft.Maui.Controls.RowDefinition row0;
		global::Microsoft.Maui.Controls.RowDefinition row1;
		global::Microsoft.Maui.Controls.ColumnDefinition column0;
		global::Microsoft.Maui.Controls.ColumnDefinition column1;
		global::Pelvitix.PellaRel.Application.Core.Controls.NavigationBarButton navigationBarButton;
		global::Microsoft.Maui.Controls.Label headerLabel;
		global::Microsoft.Maui.Controls.Grid separatorGrid;
		global::Microsoft.Maui.Controls.Border separator;
		global::Microsoft.Maui.Controls.Grid buttonLayout;
		global::Microsoft.Maui.Controls.Button editButton;
		global::Microsoft.Maui.Controls.Button savebutton;
		global::Microsoft.Maui.Controls.Grid busyLayout;
		global::Microsoft.Maui.Controls.ActivityIndicator busyIndicator;

		global::Microsoft.Maui.Controls.Internals.NameScope __nameScope = global::Microsoft.Maui.Controls.Internals.NameScope.GetNameScope(this) as global::Microsoft.Maui.Controls.Internals.NameScope ?? new global::Microsoft.Maui.Controls.Internals.NameScope();
		global::Microsoft.Maui.Controls.Internals.NameScope.SetNameScope(this, __nameScope);

		void RegisterName(string name, global::Microsoft.Maui.Controls.Element element)
		{
			((global::Microsoft.Maui.Controls.Internals.INameScope)__nameScope).RegisterName(name, element);
			if (element.StyleId == null)
			{
				element.StyleId = name;
			}
		}

		this.RootGrid = new global::Microsoft.Maui.Controls.Grid();
		this.SymptomSummaryLayout = new global::Microsoft.Maui.Controls.Grid();
		row0 = new global::Microsoft.Maui.Controls.RowDefinition();
		row1 = new global::Microsoft.Maui.Controls.RowDefinition();
		this.HomePanelStackLayout = new global::Microsoft.Maui.Controls.Grid();
		navigationBarButton = new global::Pelvitix.PellaRel.Application.Core.Controls.NavigationBarButton();
		this.SVSymptomSummary = new global::Microsoft.Maui.Controls.ScrollView();
		this.SLSymptomSummary = new global::Microsoft.Maui.Controls.StackLayout();
		headerLabel = new global::Microsoft.Maui.Controls.Label();
		separatorGrid = new global::Microsoft.Maui.Controls.Grid();
		separator = new global::Microsoft.Maui.Controls.Border();
		this.LABOccurred = new global::Microsoft.Maui.Controls.Label();
		this.LABOccurredDate = new global::Microsoft.Maui.Controls.Label();
		this.LABRecordedSymptom = new global::Microsoft.Maui.Controls.Label();
		this.LABRecordedSymptomList = new global::Microsoft.Maui.Controls.Label();
		this.LABActivityLevel = new global::Microsoft.Maui.Controls.Label();
		this.LABActivityLevelResponse = new global::Microsoft.Maui.Controls.Label();
		this.LABWhatYouWereDoing = new global::Microsoft.Maui.Controls.Label();
		this.LABWhatYouWereDoingResponse = new global::Microsoft.Maui.Controls.Label();
		buttonLayout = new global::Microsoft.Maui.Controls.Grid();
		column0 = new global::Microsoft.Maui.Controls.ColumnDefinition();
		column1 = new global::Microsoft.Maui.Controls.ColumnDefinition();
		editButton = new global::Microsoft.Maui.Controls.Button();
		savebutton = new global::Microsoft.Maui.Controls.Button();
		busyLayout = new global::Microsoft.Maui.Controls.Grid();
		busyIndicator = new global::Microsoft.Maui.Controls.ActivityIndicator();

		RegisterName("RootGrid", this.RootGrid);
		RegisterName("SymptomSummaryLayout", this.SymptomSummaryLayout);
		RegisterName("HomePanelStackLayout", this.HomePanelStackLayout);
		RegisterName("SVSymptomSummary", this.SVSymptomSummary);
		RegisterName("SLSymptomSummary", this.SLSymptomSummary);
		RegisterName("LABOccurred", this.LABOccurred);
		RegisterName("LABOccurredDate", this.LABOccurredDate);
		RegisterName("LABRecordedSymptom", this.LABRecordedSymptom);
		RegisterName("LABRecordedSymptomList", this.LABRecordedSymptomList);
		RegisterName("LABActivityLevel", this.LABActivityLevel);
		RegisterName("LABActivityLevelResponse", this.LABActivityLevelResponse);
		RegisterName("LABWhatYouWereDoing", this.LABWhatYouWereDoing);
		RegisterName("LABWhatYouWereDoingResponse", this.LABWhatYouWereDoingResponse);

		this.RootGrid.SetValue(global::Microsoft.Maui.Controls.View.HorizontalOptionsProperty, global::Microsoft.Maui.Controls.LayoutOptions.Fill);
		this.RootGrid.SetValue(global::Microsoft.Maui.Controls.View.VerticalOptionsProperty, global::Microsoft.Maui.Controls.LayoutOptions.Fill);
		this.RootGrid.SetValue(global::Microsoft.Maui.Controls.Grid.ColumnSpacingProperty, 0d);
		{
			this.SymptomSummaryLayout.SetValue(global::Microsoft.Maui.Controls.View.HorizontalOptionsProperty, global::Microsoft.Maui.Controls.LayoutOptions.Fill);
			this.SymptomSummaryLayout.SetValue(global::Microsoft.Maui.Controls.Grid.RowSpacingProperty, 0d);
			this.SymptomSummaryLayout.SetValue(global::Microsoft.Maui.Controls.View.VerticalOptionsProperty, global::Microsoft.Maui.Controls.LayoutOptions.Fill);
			row0.SetValue(global::Microsoft.Maui.Controls.RowDefinition.HeightProperty, global::Microsoft.Maui.GridLength.Auto);
			this.SymptomSummaryLayout.RowDefinitions.Add(row0);
			row1.SetValue(global::Microsoft.Maui.Controls.RowDefinition.HeightProperty, global::Microsoft.Maui.GridLength.Star);
			this.SymptomSummaryLayout.RowDefinitions.Add(row1);
			{
				this.HomePanelStackLayout.BackgroundColor = (global::Microsoft.Maui.Graphics.Color)StaticResource("PrimaryBackgroundColor");
				this.HomePanelStackLayout.Style = (global::Microsoft.Maui.Controls.Style)StaticResource("NavigationBarStyle");
				navigationBarButton.BackTextColor = (global::Microsoft.Maui.Graphics.Color)StaticResource("White");
				navigationBarButton.SetValue(global::Pelvitix.PellaRel.Application.Core.Controls.NavigationBarButton.IsBackButtonProperty, true);
				navigationBarButton.SetValue(global::Pelvitix.PellaRel.Application.Core.Controls.NavigationBarButton.NavigationAutomationIdProperty, "ToDaySummaryClose");
				navigationBarButton.SetBinding(global::Pelvitix.PellaRel.Application.Core.Controls.NavigationBarButton.NavigationCommandProperty, new global::Microsoft.Maui.Controls.Binding("CloseCommand"));
				navigationBarButton.NavigationText = Translate("ToDaySummaryClose");
				this.HomePanelStackLayout.Children.Add(navigationBarButton);
			}
			this.SymptomSummaryLayout.Children.Add(this.HomePanelStackLayout);
			this.SVSymptomSummary.SetValue(global::Microsoft.Maui.Controls.Grid.RowProperty, 1);
			{
				this.SLSymptomSummary.SetValue(global::Microsoft.Maui.Controls.StackBase.SpacingProperty, 0d);
				this.SLSymptomSummary.SetBinding(global::Microsoft.Maui.Controls.VisualElement.IsVisibleProperty, new global::Microsoft.Maui.Controls.Binding("IsNotBusy"));

				headerLabel.SetValue(global::Microsoft.Maui.Controls.Label.PaddingProperty, new global::Microsoft.Maui.Thickness(16d));
				headerLabel.BackgroundColor = (global::Microsoft.Maui.Graphics.Color)StaticResource("PrimaryBackgroundColor");
				headerLabel.SetValue(global::Microsoft.Maui.Controls.View.HorizontalOptionsProperty, global::Microsoft.Maui.Controls.LayoutOptions.Fill);
				headerLabel.SetValue(global::Microsoft.Maui.Controls.Element.AutomationIdProperty, "lbl_Symptom_Summary");
				headerLabel.SetBinding(global::Microsoft.Maui.Controls.VisualElement.StyleProperty, StyleBinding("HomePageCarouselPanelHeader"));
				headerLabel.SetBinding(global::Microsoft.Maui.Controls.Label.TextProperty, TranslatedTextBinding("SymptomSummary", null));
				this.SLSymptomSummary.Children.Add(headerLabel);

				separatorGrid.SetValue(global::Microsoft.Maui.Controls.Grid.RowSpacingProperty, 0d);
				separatorGrid.SetValue(global::Microsoft.Maui.Controls.View.MarginProperty, new global::Microsoft.Maui.Thickness(0d));
				separatorGrid.SetValue(global::Microsoft.Maui.Controls.VisualElement.HeightRequestProperty, 10d);
				separator.Style = (global::Microsoft.Maui.Controls.Style)StaticResource("SeparatorStyle");
				separatorGrid.Children.Add(separator);
				this.SLSymptomSummary.Children.Add(separatorGrid);

				this.LABOccurred.SetValue(global::Microsoft.Maui.Controls.View.MarginProperty, new global::Microsoft.Maui.Thickness(16d, 16d, 16d, 0d));
				this.LABOccurred.SetValue(global::Microsoft.Maui.Controls.Element.AutomationIdProperty, "Symptoms");
				this.LABOccurred.SetValue(global::Microsoft.Maui.Controls.View.HorizontalOptionsProperty, global::Microsoft.Maui.Controls.LayoutOptions.Start);
				this.LABOccurred.SetBinding(global::Microsoft.Maui.Controls.VisualElement.StyleProperty, StyleBinding("PanelHeader"));
				this.LABOccurred.Text = Translate("Symptoms");
				this.SLSymptomSummary.Children.Add(this.LABOccurred);

				this.LABOccurredDate.SetValue(global::Microsoft.Maui.Controls.View.MarginProperty, new global::Microsoft.Maui.Thickness(16d, 5d, 16d, 0d));
				this.LABOccurredDate.SetValue(global::Microsoft.Maui.Controls.Element.AutomationIdProperty, "SymptomTime");
				this.LABOccurredDate.SetValue(global::Microsoft.Maui.Controls.View.HorizontalOptionsProperty, global::Microsoft.Maui.Controls.LayoutOptions.Start);
				this.LABOccurredDate.SetBinding(global::Microsoft.Maui.Controls.VisualElement.StyleProperty, StyleBinding("PanelValue"));
				this.LABOccurredDate.SetBinding(global::Microsoft.Maui.Controls.Label.TextProperty, new global::Microsoft.Maui.Controls.Binding("SymptomTime"));
				this.SLSymptomSummary.Children.Add(this.LABOccurredDate);

				this.LABRecordedSymptom.SetValue(global::Microsoft.Maui.Controls.View.MarginProperty, new global::Microsoft.Maui.Thickness(16d, 16d, 16d, 0d));
				this.LABRecordedSymptom.SetValue(global::Microsoft.Maui.Controls.Element.AutomationIdProperty, "AddedSymptom");
				this.LABRecordedSymptom.SetValue(global::Microsoft.Maui.Controls.View.HorizontalOptionsProperty, global::Microsoft.Maui.Controls.LayoutOptions.Start);
				this.LABRecordedSymptom.SetBinding(global::Microsoft.Maui.Controls.VisualElement.StyleProperty, StyleBinding("PanelHeader"));
				this.LABRecordedSymptom.Text = Translate("AddedSymptom");
				this.SLSymptomSummary.Children.Add(this.LABRecordedSymptom);

				this.LABRecordedSymptomList.SetValue(global::Microsoft.Maui.Controls.View.MarginProperty, new global::Microsoft.Maui.Thickness(16d, 5d, 16d, 0d));
				this.LABRecordedSymptomList.SetValue(global::Microsoft.Maui.Controls.Element.AutomationIdProperty, "SelectedSymptomsMarking");
				this.LABRecordedSymptomList.SetValue(global::Microsoft.Maui.Controls.View.HorizontalOptionsProperty, global::Microsoft.Maui.Controls.LayoutOptions.Start);
				this.LABRecordedSymptomList.SetBinding(global::Microsoft.Maui.Controls.VisualElement.StyleProperty, StyleBinding("PanelValue"));
				this.LABRecordedSymptomList.SetBinding(global::Microsoft.Maui.Controls.Label.TextProperty, new global::Microsoft.Maui.Controls.Binding("SelectedSymptomsMarking"));
				this.SLSymptomSummary.Children.Add(this.LABRecordedSymptomList);

				this.LABActivityLevel.SetValue(global::Microsoft.Maui.Controls.View.MarginProperty, new global::Microsoft.Maui.Thickness(16d, 16d, 16d, 0d));
				this.LABActivityLevel.SetValue(global::Microsoft.Maui.Controls.Element.AutomationIdProperty, "ActivityLevelSymptom");
				this.LABActivityLevel.SetValue(global::Microsoft.Maui.Controls.View.HorizontalOptionsProperty, global::Microsoft.Maui.Controls.LayoutOptions.Start);
				this.LABActivityLevel.SetBinding(global::Microsoft.Maui.Controls.VisualElement.StyleProperty, StyleBinding("PanelHeader"));
				this.LABActivityLevel.Text = Translate("ActivityLevelSymptom");
				this.SLSymptomSummary.Children.Add(this.LABActivityLevel);

				this.LABActivityLevelResponse.SetValue(global::Microsoft.Maui.Controls.View.MarginProperty, new global::Microsoft.Maui.Thickness(16d, 5d, 16d, 0d));
				this.LABActivityLevelResponse.SetValue(global::Microsoft.Maui.Controls.Element.AutomationIdProperty, "ActivityLevelText");
				this.LABActivityLevelResponse.SetValue(global::Microsoft.Maui.Controls.View.HorizontalOptionsProperty, global::Microsoft.Maui.Controls.LayoutOptions.Start);
				this.LABActivityLevelResponse.SetBinding(global::Microsoft.Maui.Controls.VisualElement.StyleProperty, StyleBinding("PanelValue"));
				this.LABActivityLevelResponse.SetBinding(global::Microsoft.Maui.Controls.Label.TextProperty, new global::Microsoft.Maui.Controls.Binding("ActivityLevelText"));
				this.SLSymptomSummary.Children.Add(this.LABActivityLevelResponse);

				this.LABWhatYouWereDoing.SetValue(global::Microsoft.Maui.Controls.View.MarginProperty, new global::Microsoft.Maui.Thickness(16d, 16d, 16d, 0d));
				this.LABWhatYouWereDoing.SetValue(global::Microsoft.Maui.Controls.Element.AutomationIdProperty, "WhatWereYouDoing");
				this.LABWhatYouWereDoing.SetValue(global::Microsoft.Maui.Controls.View.HorizontalOptionsProperty, global::Microsoft.Maui.Controls.LayoutOptions.Start);
				this.LABWhatYouWereDoing.SetBinding(global::Microsoft.Maui.Controls.VisualElement.StyleProperty, StyleBinding("PanelHeader"));
				this.LABWhatYouWereDoing.Text = Translate("WhatWereYouDoing");
				this.SLSymptomSummary.Children.Add(this.LABWhatYouWereDoing);

				this.LABWhatYouWereDoingResponse.SetValue(global::Microsoft.Maui.Controls.View.MarginProperty, new global::Microsoft.Maui.Thickness(16d, 5d, 16d, 0d));
				this.LABWhatYouWereDoingResponse.SetValue(global::Microsoft.Maui.Controls.Element.AutomationIdProperty, "WhatWereYouDoingText");
				this.LABWhatYouWereDoingResponse.SetValue(global::Microsoft.Maui.Controls.View.HorizontalOptionsProperty, global::Microsoft.Maui.Controls.LayoutOptions.Start);
				this.LABWhatYouWereDoingResponse.SetBinding(global::Microsoft.Maui.Controls.VisualElement.StyleProperty, StyleBinding("PanelValue"));
				this.LABWhatYouWereDoingResponse.SetBinding(global::Microsoft.Maui.Controls.Label.TextProperty, new global::Microsoft.Maui.Controls.Binding("WhatWereYouDoingText"));
				this.SLSymptomSummary.Children.Add(this.LABWhatYouWereDoingResponse);

				buttonLayout.SetValue(global::Microsoft.Maui.Controls.View.MarginProperty, new global::Microsoft.Maui.Thickness(40d, 20d, 40d, 30d));
#pragma warning disable CS0618
				buttonLayout.SetValue(global::Microsoft.Maui.Controls.View.VerticalOptionsProperty, global::Microsoft.Maui.Controls.LayoutOptions.EndAndExpand);
#pragma warning restore CS0618
				column0.SetValue(global::Microsoft.Maui.Controls.ColumnDefinition.WidthProperty, global::Microsoft.Maui.GridLength.Star);
				buttonLayout.ColumnDefinitions.Add(column0);
				column1.SetValue(global::Microsoft.Maui.Controls.ColumnDefinition.WidthProperty, global::Microsoft.Maui.GridLength.Star);
				buttonLayout.ColumnDefinitions.Add(column1);

				editButton.SetValue(global::Microsoft.Maui.Controls.Grid.ColumnProperty, 0);
				editButton.SetValue(global::Microsoft.Maui.Controls.Element.AutomationIdProperty, "ToDaySummaryEdit");
				editButton.SetBinding(global::Microsoft.Maui.Controls.Button.CommandProperty, new global::Microsoft.Maui.Controls.Binding("EditSymptomCommand"));
				editButton.SetValue(global::Microsoft.Maui.Controls.View.HorizontalOptionsProperty, global::Microsoft.Maui.Controls.LayoutOptions.Start);
				editButton.SetBinding(global::Microsoft.Maui.Controls.VisualElement.StyleProperty, StyleBinding("true"));
				editButton.SetBinding(global::Microsoft.Maui.Controls.Button.TextProperty, TranslatedTextBinding("ToDaySummaryEdit", (global::Microsoft.Maui.Controls.IValueConverter)StaticResource("UpperCaseConverter")));
				editButton.TextColor = (global::Microsoft.Maui.Graphics.Color)StaticResource("White");
				editButton.Effects.Add(new global::Pelvitix.PellaRel.Application.Core.Effects.TransparentBackgroundButtonEffect());
				buttonLayout.Children.Add(editButton);

				savebutton.SetValue(global::Microsoft.Maui.Controls.Grid.ColumnProperty, 1);
				savebutton.SetValue(global::Microsoft.Maui.Controls.Element.AutomationIdProperty, "ToDaySummarySave");
				savebutton.SetBinding(global::Microsoft.Maui.Controls.Button.CommandProperty, new global::Microsoft.Maui.Controls.Binding("SaveSymptomCommand"));
				savebutton.SetValue(global::Microsoft.Maui.Controls.View.HorizontalOptionsProperty, global::Microsoft.Maui.Controls.LayoutOptions.End);
				savebutton.SetBinding(global::Microsoft.Maui.Controls.VisualElement.StyleProperty, StyleBinding("true"));
				savebutton.SetBinding(global::Microsoft.Maui.Controls.Button.TextProperty, TranslatedTextBinding("ToDaySummarySave", (global::Microsoft.Maui.Controls.IValueConverter)StaticResource("UpperCaseConverter")));
				savebutton.TextColor = (global::Microsoft.Maui.Graphics.Color)StaticResource("White");
				savebutton.Effects.Add(new global::Pelvitix.PellaRel.Application.Core.Effects.TransparentBackgroundButtonEffect());
				buttonLayout.Children.Add(savebutton);

				this.SLSymptomSummary.Children.Add(buttonLayout);
			}
			this.SVSymptomSummary.Content = this.SLSymptomSummary;
			this.SymptomSummaryLayout.Children.Add(this.SVSymptomSummary);
		}
		this.RootGrid.Children.Add(this.SymptomSummaryLayout);

		busyLayout.SetValue(global::Microsoft.Maui.Controls.Grid.RowProperty, 0);
		busyLayout.SetValue(global::Microsoft.Maui.Controls.View.HorizontalOptionsProperty, global::Microsoft.Maui.Controls.LayoutOptions.Fill);
		busyLayout.SetBinding(global::Microsoft.Maui.Controls.VisualElement.InputTransparentProperty, new global::Microsoft.Maui.Controls.Binding("IsBusy", global::Microsoft.Maui.Controls.BindingMode.Default, (global::Microsoft.Maui.Controls.IValueConverter)StaticResource("InverseBoolConverter")));
		busyLayout.SetBinding(global::Microsoft.Maui.Controls.VisualElement.IsVisibleProperty, new global::Microsoft.Maui.Controls.Binding("IsBusy"));
		busyLayout.SetValue(global::Microsoft.Maui.Controls.View.VerticalOptionsProperty, global::Microsoft.Maui.Controls.LayoutOptions.Fill);
		{
			busyIndicator.SetValue(global::Microsoft.Maui.Controls.Grid.ColumnProperty, 0);
			busyIndicator.SetValue(global::Microsoft.Maui.Controls.VisualElement.HeightRequestProperty, 44d);
			busyIndicator.SetValue(global::Microsoft.Maui.Controls.View.HorizontalOptionsProperty, global::Microsoft.Maui.Controls.LayoutOptions.Center);
			busyIndicator.SetBinding(global::Microsoft.Maui.Controls.VisualElement.IsEnabledProperty, new global::Microsoft.Maui.Controls.Binding("IsBusy"));
			busyIndicator.SetBinding(global::Microsoft.Maui.Controls.ActivityIndicator.IsRunningProperty, new global::Microsoft.Maui.Controls.Binding("IsBusy"));
			busyIndicator.SetBinding(global::Microsoft.Maui.Controls.VisualElement.IsVisibleProperty, new global::Microsoft.Maui.Controls.Binding("IsBusy"));
			busyIndicator.Style = (global::Microsoft.Maui.Controls.Style)StaticResource("ActivityIndicatorStyle");
			busyIndicator.SetValue(global::Microsoft.Maui.Controls.View.VerticalOptionsProperty, global::Microsoft.Maui.Controls.LayoutOptions.Start);
			busyLayout.Children.Add(busyIndicator);
		}
		this.RootGrid.Children.Add(busyLayout);

		this.SetValue(global::Microsoft.Maui.Controls.ContentPage.ContentProperty, this.RootGrid);
	}
}
