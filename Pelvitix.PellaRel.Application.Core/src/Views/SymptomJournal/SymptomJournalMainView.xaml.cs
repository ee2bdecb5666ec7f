/*
 * Builds the symptom journal page in code: a grid with a header background, a back-button bar and
 * a collection view. The collection view's header holds the title, introduction, add button, list
 * title and empty-state label, and its footer holds a load-more button. Most values are bound by
 * path to the binding context, styles and colors come from GetResource, and texts come from
 * Translate with the page's name scope.
 */
namespace Pelvitix.PellaRel.Application.Core.Views.SymptomJournal
{
    using Microsoft.Maui.Graphics;
	using Microsoft.Maui.Layouts;
	using Microsoft.Maui.Devices;
	using Microsoft.Maui.Dispatching;
	using Microsoft.Maui.Controls;
	using Microsoft.Maui.Controls.Internals;
	using Microsoft.Maui;
	using System;
	using System.Collections.Generic;
	using System.Diagnostics.CodeAnalysis;
	using System.Globalization;
	using System.Runtime;
	using System.Runtime.CompilerServices;
	using System.Runtime.Versioning;
	using global::Microsoft.Maui.Controls.Xaml;
	using global::Microsoft.Maui.Controls.Xaml.Internals;
	using global::Pelvitix.PellaRel.Application.Core.Controls;
	using global::Pelvitix.PellaRel.Application.Core.Converters;
	using global::Pelvitix.PellaRel.Application.Core.Localization;

	/// <summary>
	/// Symptom journal main view.
	/// </summary>
	public partial class SymptomJournalMainView : global::Microsoft.Maui.Controls.ContentPage
	{
		/// <summary>
		/// The named fields are created first and registered in the name scope before any property
		/// or Translate call uses them.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Maui.Controls.SourceGen", "1.0.0.0")]
		[global::System.Diagnostics.CodeAnalysis.MemberNotNull("SymptomJournalMain")]
		[global::System.Diagnostics.CodeAnalysis.MemberNotNull("RootGrid")]
		[global::System.Diagnostics.CodeAnalysis.MemberNotNull("SymptomJournalLayout")]
		[global::System.Diagnostics.CodeAnalysis.MemberNotNull("SymptomListView")]
		[global::System.Diagnostics.CodeAnalysis.MemberNotNull("NoSymptomLabel")]
		[global::System.Diagnostics.CodeAnalysis.MemberNotNull("LoadMoreButton")]
		private void InitializeComponent()
		{
			var arrowRightImageConverter = new ArrowRightImageConverter();
			var stringCaseConverter = new StringCaseConverter();
			var resources = new global::Microsoft.Maui.Controls.ResourceDictionary();

			SymptomListView = new CollectionView();
			SymptomJournalLayout = new Grid();
			RootGrid = new Grid();
			NoSymptomLabel = new Label();
			LoadMoreButton = new Button();
			SymptomJournalMain = this;

			INameScope nameScope = NameScope.GetNameScope(this) ?? new NameScope();
			NameScope.SetNameScope(this, nameScope);
			RegisterName(nameScope, nameof(SymptomJournalMain), this);
			RegisterName(nameScope, nameof(RootGrid), RootGrid);
			RegisterName(nameScope, nameof(SymptomJournalLayout), SymptomJournalLayout);
			RegisterName(nameScope, nameof(SymptomListView), SymptomListView);
			RegisterName(nameScope, nameof(NoSymptomLabel), NoSymptomLabel);
			RegisterName(nameScope, nameof(LoadMoreButton), LoadMoreButton);

			resources.Add(DecodeString("", 60855), arrowRightImageConverter);
			resources.Add(DecodeString("", 64295), stringCaseConverter);
			this.FlowDirection = global::Microsoft.Maui.Controls.Device.FlowDirection;
			this.Resources = resources;

			RootGrid.HorizontalOptions = LayoutOptions.Fill;
			RootGrid.VerticalOptions = LayoutOptions.Fill;

			SymptomJournalLayout.HorizontalOptions = LayoutOptions.Fill;
			SymptomJournalLayout.VerticalOptions = LayoutOptions.Fill;
			SymptomJournalLayout.RowSpacing = 0;
			SymptomJournalLayout.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
			SymptomJournalLayout.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

			var headerBackground = new BoxView();
			Grid.SetRow(headerBackground, 0);
			headerBackground.Style = (Style)GetResource(DecodeString("", 34432));
			SymptomJournalLayout.Children.Add(headerBackground);

			var navigationGrid = new Grid();
			navigationGrid.BackgroundColor = global::Microsoft.Maui.Graphics.Colors.Transparent;
			navigationGrid.AutomationId = DecodeString("", 42359);
			navigationGrid.VerticalOptions = LayoutOptions.Fill;
			navigationGrid.HorizontalOptions = LayoutOptions.Fill;
			navigationGrid.RowSpacing = 0;

			var backButton = new NavigationBarButton();
			backButton.BackgroundColor = (Color)GetResource(DecodeString("", 33263));
			backButton.BackTextColor = (Color)GetResource(DecodeString("", 61267));
			backButton.NavigationText = (string)Translate(DecodeString("", 54780), backButton, NavigationBarButton.NavigationTextProperty, nameScope);
			backButton.SetValue(NavigationBarButton.NavigationAutomationIdProperty, DecodeString("", 54780));
			backButton.Margin = new Thickness(-4, 0, 0, 0);
			backButton.SetBinding(NavigationBarButton.NavigationCommandProperty, new Binding(DecodeString("", 15257)));
			backButton.SetValue(NavigationBarButton.IsBackButtonProperty, true);
			navigationGrid.Children.Add(backButton);
			SymptomJournalLayout.Children.Add(navigationGrid);

			AutomationProperties.SetIsInAccessibleTree(SymptomListView, false);
			Grid.SetRow(SymptomListView, 1);
			SymptomListView.HorizontalOptions = LayoutOptions.Fill;
			SymptomListView.VerticalOptions = LayoutOptions.Fill;
			SymptomListView.SetBinding(ItemsView.ItemsSourceProperty, new Binding(DecodeString("", 26546)));
			SymptomListView.SelectionMode = SelectionMode.Single;
			SymptomListView.IsEnabled = true;
			var listFlowDirection = new OnPlatform<global::Microsoft.Maui.FlowDirection>();
			listFlowDirection.Platforms.Add(new On
			{
				Platform = new List<string> { DecodeString("", 17578) },
				Value = DecodeString("", 50315),
			});
			SymptomListView.FlowDirection = listFlowDirection;

			var header = new VerticalStackLayout();
			header.HorizontalOptions = LayoutOptions.Fill;
			header.VerticalOptions = LayoutOptions.Fill;

			var headerGrid = new Grid();
			headerGrid.HorizontalOptions = LayoutOptions.Fill;
			headerGrid.VerticalOptions = LayoutOptions.Fill;
			headerGrid.RowSpacing = 0;
			headerGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
			headerGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
			headerGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
			headerGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

			var titleLayout = new VerticalStackLayout();
			Grid.SetRow(titleLayout, 0);
			titleLayout.Padding = new Thickness(16);
			titleLayout.BackgroundColor = (Color)GetResource(DecodeString("", 33263));
			titleLayout.HorizontalOptions = LayoutOptions.Fill;

			var titleLabel = new Label();
			titleLabel.AutomationId = DecodeString("", 1950);
			titleLabel.Text = (string)Translate(DecodeString("", 1950), titleLabel, Label.TextProperty, nameScope);
			titleLabel.SetBinding(VisualElement.StyleProperty, new Binding(DecodeString("", 43920), converter: (IValueConverter)GetResource(DecodeString("", 30471)), converterParameter: DecodeString("", 2529)));
			titleLabel.LineBreakMode = LineBreakMode.WordWrap;
			titleLayout.Children.Add(titleLabel);
			headerGrid.Children.Add(titleLayout);

			var separatorGrid = new Grid();
			Grid.SetRow(separatorGrid, 1);
			separatorGrid.RowSpacing = 0;
			separatorGrid.Margin = new Thickness(0, 0, 0, 0);
			separatorGrid.HeightRequest = 10;
			separatorGrid.BackgroundColor = (Color)GetResource(DecodeString("", 36658));
			separatorGrid.IsClippedToBounds = true;
			var separatorBorder = new Border();
			separatorBorder.Style = (Style)GetResource(DecodeString("", 56644));
			separatorGrid.Children.Add(separatorBorder);
			headerGrid.Children.Add(separatorGrid);

			var introductionLayout = new VerticalStackLayout();
			introductionLayout.AutomationId = DecodeString("", 13983);
			Grid.SetRow(introductionLayout, 2);
			introductionLayout.HorizontalOptions = LayoutOptions.Fill;
			introductionLayout.BackgroundColor = (Color)GetResource(DecodeString("", 36658));
			introductionLayout.FlowDirection = global::Microsoft.Maui.Controls.Device.FlowDirection;

			var introductionGrid = new Grid();
			introductionGrid.RowSpacing = 0;
			introductionGrid.VerticalOptions = LayoutOptions.Fill;
			introductionGrid.HorizontalOptions = LayoutOptions.Fill;
			introductionGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
			introductionGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

			var introductionLabel = new Label();
			Grid.SetRow(introductionLabel, 0);
			introductionLabel.FormattedText = (FormattedString)Translate(DecodeString("", 53639), introductionLabel, Label.FormattedTextProperty, nameScope);
			introductionLabel.LineBreakMode = LineBreakMode.WordWrap;
			introductionLabel.Style = (Style)GetResource(DecodeString("", 20485));
			introductionLabel.Margin = new Thickness(16, 16, 16, 0);
			introductionLabel.AutomationId = DecodeString("", 53639);
			introductionGrid.Children.Add(introductionLabel);

			var addSymptomButton = new WordWrapButton();
			Grid.SetRow(addSymptomButton, 1);
			addSymptomButton.Margin = new Thickness(16, 16, 16, 16);
			addSymptomButton.SetValue(Button.PaddingProperty, new Thickness(0));
			addSymptomButton.AutomationId = DecodeString("", 26846);
			addSymptomButton.SetBinding(VisualElement.StyleProperty, new Binding(DecodeString("", 43920), converter: (IValueConverter)GetResource(DecodeString("", 30471)), converterParameter: DecodeString("", 19277)));
			var addSymptomTextBinding = new Binding(".", converter: (IValueConverter)GetResource(DecodeString("", 64295)));
			addSymptomTextBinding.Source = Translate(DecodeString("", 26846), addSymptomTextBinding, typeof(Binding).GetProperty(nameof(Binding.Source)), nameScope);
			addSymptomButton.SetBinding(Button.TextProperty, addSymptomTextBinding);
			addSymptomButton.SetBinding(Button.CommandProperty, new Binding(DecodeString("", 51936)));
			introductionGrid.Children.Add(addSymptomButton);
			introductionLayout.Children.Add(introductionGrid);
			headerGrid.Children.Add(introductionLayout);

			var listTitleLayout = new VerticalStackLayout();
			listTitleLayout.AutomationId = DecodeString("", 19057);
			Grid.SetRow(listTitleLayout, 3);
			listTitleLayout.SetBinding(VisualElement.IsVisibleProperty, new Binding(DecodeString("јѱѣуѱѦѵѴуѩѽѠѤѿѽ", 1040)));
			listTitleLayout.VerticalOptions = LayoutOptions.Center;
			listTitleLayout.HorizontalOptions = LayoutOptions.Fill;
			listTitleLayout.HeightRequest = 48;
			listTitleLayout.BackgroundColor = (Color)GetResource(DecodeString("شؖ؍؉\u0605ؖ؝لت\u0601ؑؐؖ\u0605؈ًؗش\u0605؈\u0601لأؖ\u0605؝", 1636));

			var listTitleLabel = new Label();
			listTitleLabel.AutomationId = DecodeString("", 27861);
			listTitleLabel.Margin = new Thickness(0, 11, 0, 0);
			var listTitleTextBinding = new Binding(".");
			listTitleTextBinding.Source = Translate(DecodeString("", 19057), listTitleTextBinding, typeof(Binding).GetProperty(nameof(Binding.Source)), nameScope);
			listTitleLabel.SetBinding(Label.TextProperty, listTitleTextBinding);
			listTitleLabel.SetBinding(VisualElement.StyleProperty, new Binding(DecodeString("", 43920), converter: (IValueConverter)GetResource(DecodeString("", 30471)), converterParameter: DecodeString("", 51784)));
			listTitleLabel.HorizontalOptions = LayoutOptions.Center;
			listTitleLabel.VerticalOptions = LayoutOptions.Center;
			listTitleLayout.Children.Add(listTitleLabel);
			headerGrid.Children.Add(listTitleLayout);
			header.Children.Add(headerGrid);

			NoSymptomLabel.AutomationId = DecodeString("", 53027);
			NoSymptomLabel.Margin = new Thickness(15, 13, 15, 13);
			NoSymptomLabel.TextColor = (Color)GetResource(DecodeString("⢮⢟⢂⢎⣚⢛⢔⢞⣚⢳⢙⢕⢔⣕⢸⢖⢛⢙⢑⣚⢲⢓⢝⢒⣚⢿⢗⢊⢒⢛⢉⢓⢉", 10490));
			NoSymptomLabel.Text = (string)Translate(DecodeString("", 14556), NoSymptomLabel, Label.TextProperty, nameScope);
			NoSymptomLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding(DecodeString("", 20781)));
			header.Children.Add(NoSymptomLabel);
			SymptomListView.Header = header;

			var itemTemplate = new SymptomItemTemplate { root = this };
			SymptomListView.ItemTemplate = new DataTemplate(itemTemplate.LoadDataTemplate);

			var footer = new VerticalStackLayout();
			footer.Padding = new Thickness(16, 24, 16, 57);
			footer.VerticalOptions = LayoutOptions.Center;

			LoadMoreButton.CornerRadius = int.TryParse(
				DeviceInfo.Platform == DevicePlatform.iOS
					? DecodeString("羏羍", 32701)
					: DecodeString("ꚤꚩ", 42640),
				NumberStyles.Integer,
				CultureInfo.InvariantCulture,
				out var cornerRadius) ? cornerRadius : -1;
			LoadMoreButton.SetBinding(VisualElement.IsVisibleProperty, new Binding(DecodeString("ീ൬൵ൈൣ൹ൿ\u0D64൨ൾൟ൨൬൮\u0D65൨൩", 3341)));
			LoadMoreButton.HorizontalOptions = LayoutOptions.Center;
			var loadMoreTextBinding = new Binding(".");
			loadMoreTextBinding.Source = Translate(DecodeString("", 64915), loadMoreTextBinding, typeof(Binding).GetProperty(nameof(Binding.Source)), nameScope);
			LoadMoreButton.SetBinding(Button.TextProperty, loadMoreTextBinding);
			LoadMoreButton.VerticalOptions = LayoutOptions.Fill;
			LoadMoreButton.SetBinding(VisualElement.StyleProperty, new Binding(DecodeString("", 43920), converter: (IValueConverter)GetResource(DecodeString("", 30471)), converterParameter: nameof(LoadMoreButton)));
			LoadMoreButton.SetBinding(Button.CommandProperty, new Binding(DecodeString("", 49784)));
			footer.Children.Add(LoadMoreButton);
			SymptomListView.Footer = footer;

			SymptomJournalLayout.Children.Add(SymptomListView);
			RootGrid.Children.Add(SymptomJournalLayout);
			this.Content = RootGrid;
		}

		/// <summary>
		/// Adds the element to the scope and copies the name into StyleId only when no StyleId has
		/// been set.
		/// </summary>
		private static void RegisterName(INameScope nameScope, string name, Element element)
		{
			nameScope.RegisterName(name, element);
			if (element.StyleId == null)
			{
				element.StyleId = name;
			}
		}

		private object GetResource(string key)
		{
			// The page's own resources win over application resources for a shared key, and a key
			// found in neither yields null.
			return Resources.TryGetValue(key, out var value) || global::Microsoft.Maui.Controls.Application.Current.Resources.TryGetValue(key, out value)
				? value
				: null;
		}

		private object Translate(string key, object target, object targetProperty, INameScope nameScope)
		{
			var serviceProvider = new XamlServiceProvider();
			// The translate extension receives the target object and its property, with the page
			// as parent.
			serviceProvider.Add(typeof(IProvideValueTarget), new SimpleValueTargetProvider(new[] { target, this }, targetProperty, new[] { nameScope, nameScope, nameScope }, false));
			// A key without a translation leaves a binding's source empty, not unset: an unset source would show the binding context.
			return ((IMarkupExtension)new TranslateExtension { Text = key }).ProvideValue(serviceProvider) ?? (targetProperty is System.Reflection.PropertyInfo ? string.Empty : null);
		}
	}
}
