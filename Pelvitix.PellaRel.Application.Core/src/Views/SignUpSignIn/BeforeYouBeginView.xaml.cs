using System.Collections.Generic;
using System.Globalization;
using CommunityToolkit.Maui.Behaviors;
using CommunityToolkit.Maui.Core;
using Pelvitix.PellaRel.Application.Core.Controls;
using Pelvitix.PellaRel.Application.Core.Converters;
using Pelvitix.PellaRel.Application.Core.Localization;
using Pelvitix.PellaRel.Application.Core.ViewModels.SignUpSignIn;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Internals;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Graphics;

namespace Pelvitix.PellaRel.Application.Core.Views.SignUpSignIn;

public partial class BeforeYouBeginView : Microsoft.Maui.Controls.ContentPage
{
	[System.CodeDom.Compiler.GeneratedCode("Microsoft.Maui.Controls.SourceGen", "1.0.0.0")]
	[System.Diagnostics.CodeAnalysis.MemberNotNull("RootGrid")]
	[System.Diagnostics.CodeAnalysis.MemberNotNull("BeforeYouBeginLayout")]
	private void InitializeComponent()
	{
		object Resource(string key)
		{
			if (Resources.TryGetValue(key, out var value))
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

		string Translate(string key)
		{
			return (string)((IMarkupExtension)new TranslateExtension { Text = key }).ProvideValue(null);
		}

		BindingBase StyleBinding(string converterKey, string converterParameter)
		{
			return new Binding
			{
				Path = "",
				Converter = (IValueConverter)Resource(converterKey),
				ConverterParameter = converterParameter
			};
		}

		var rootGrid = new Grid();
		var beforeYouBeginLayout = new Grid();

		var nameScope = NameScope.GetNameScope(this) ?? new NameScope();
		NameScope.SetNameScope(this, nameScope);
		nameScope.RegisterName("RootGrid", rootGrid);
		rootGrid.StyleId ??= "RootGrid";
		nameScope.RegisterName("BeforeYouBeginLayout", beforeYouBeginLayout);
		beforeYouBeginLayout.StyleId ??= "BeforeYouBeginLayout";
		RootGrid = rootGrid;
		BeforeYouBeginLayout = beforeYouBeginLayout;

		var resources = new ResourceDictionary();
		Resources = resources;
		resources.Add("", new BackButtonImageConverter());
		AutomationId = "";

		var statusBarBehavior = new StatusBarBehavior
		{
			StatusBarColor = Resource("") as Color,
			StatusBarStyle = StatusBarStyle.DarkContent
		};
		Behaviors.Add(statusBarBehavior);

		rootGrid.HorizontalOptions = LayoutOptions.Fill;
		rootGrid.VerticalOptions = LayoutOptions.Fill;

		beforeYouBeginLayout.HorizontalOptions = LayoutOptions.Fill;
		beforeYouBeginLayout.VerticalOptions = LayoutOptions.Fill;
		beforeYouBeginLayout.RowSpacing = 0;
		beforeYouBeginLayout.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
		beforeYouBeginLayout.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
		beforeYouBeginLayout.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

		var headerGrid = new Grid
		{
			Style = Resource("") as Style,
			BackgroundColor = Resource("") as Color,
			HeightRequest = 49
		};

		var backButton = new NavigationBarButton
		{
			BackgroundColor = Resource("") as Color,
			BackTextColor = Resource("") as Color,
			NavigationText = Translate("")
		};
		backButton.SetValue(NavigationBarButton.NavigationAutomationIdProperty, "");
		backButton.SetBinding(NavigationBarButton.NavigationCommandProperty, new Binding { Path = nameof(BeforeYouBeginViewModel.BackButtonCommand) });
		backButton.SetValue(NavigationBarButton.IsBackButtonProperty, true);
		backButton.HorizontalOptions = LayoutOptions.Start;
		headerGrid.Children.Add(backButton);

		var titleLabel = new Label
		{
			Text = Translate(""),
			AutomationId = ""
		};
		titleLabel.SetBinding(VisualElement.StyleProperty, StyleBinding("", ""));
		titleLabel.HorizontalOptions = LayoutOptions.Center;
		titleLabel.VerticalOptions = LayoutOptions.Center;
		headerGrid.Children.Add(titleLabel);

		beforeYouBeginLayout.Children.Add(headerGrid);

		var separator = new Border
		{
			Style = Resource("") as Style
		};
		Grid.SetRow(separator, 1);
		beforeYouBeginLayout.Children.Add(separator);

		var scrollView = new ScrollView
		{
			HorizontalOptions = LayoutOptions.Fill,
			VerticalOptions = LayoutOptions.Fill
		};
		Grid.SetRow(scrollView, 2);

		var contentGrid = new Grid
		{
			HorizontalOptions = LayoutOptions.Fill,
			VerticalOptions = LayoutOptions.Fill,
			RowDefinitions = new RowDefinitionCollection(
				new RowDefinition(GridLength.Auto),
				new RowDefinition(GridLength.Auto),
				new RowDefinition(GridLength.Auto),
				new RowDefinition(GridLength.Auto),
				new RowDefinition(GridLength.Auto),
				new RowDefinition(GridLength.Auto),
				new RowDefinition(GridLength.Star))
		};

		var introLabel = new Label
		{
			Text = Translate(""),
			AutomationId = "",
			Margin = new Thickness(16, 18, 16, 0)
		};
		Grid.SetRow(introLabel, 0);
		introLabel.SetBinding(VisualElement.StyleProperty, StyleBinding("", ""));
		contentGrid.Children.Add(introLabel);

		var descriptionLabel = new Label
		{
			Text = Translate(""),
			AutomationId = "",
			Margin = new Thickness(16, 21, 16, 0)
		};
		Grid.SetRow(descriptionLabel, 1);
		descriptionLabel.SetBinding(VisualElement.StyleProperty, StyleBinding("", ""));
		contentGrid.Children.Add(descriptionLabel);

		var imageGrid = new Grid
		{
			Margin = new Thickness(24, 16, 24, 0)
		};
		Grid.SetRow(imageGrid, 2);
		string imageGridHeight = new OnIdiom<string> { Phone = "", Tablet = "", Default = "" };
		imageGrid.HeightRequest = double.TryParse(imageGridHeight, NumberStyles.Float, CultureInfo.InvariantCulture, out var height) ? height : -1;
		imageGrid.ColumnSpacing = 0;
		imageGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
		imageGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
		imageGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
		imageGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

		var leftImage = new Image
		{
			Source = ImageSource.FromFile(""),
			AutomationId = ""
		};
		Grid.SetColumn(leftImage, 0);
		imageGrid.Children.Add(leftImage);

		var centerImage = new Image
		{
			Source = ImageSource.FromFile(""),
			AutomationId = "",
			Margin = new Thickness(13, 0, 0, 0)
		};
		Grid.SetColumn(centerImage, 1);
		imageGrid.Children.Add(centerImage);

		var rightImage = new Image
		{
			Source = ImageSource.FromFile(""),
			AutomationId = "",
			Margin = new Thickness(13, 0, 0, 0)
		};
		Grid.SetColumn(rightImage, 2);
		imageGrid.Children.Add(rightImage);

		contentGrid.Children.Add(imageGrid);

		var firstDetailLabel = new Label
		{
			Margin = new Thickness(16, 31, 16, 0),
			AutomationId = "",
			Text = Translate("")
		};
		Grid.SetRow(firstDetailLabel, 4);
		firstDetailLabel.SetBinding(VisualElement.StyleProperty, StyleBinding("", ""));
		contentGrid.Children.Add(firstDetailLabel);

		var secondDetailLabel = new Label
		{
			Margin = new Thickness(16, 32, 16, 0),
			AutomationId = "",
			Text = Translate("")
		};
		Grid.SetRow(secondDetailLabel, 5);
		secondDetailLabel.SetBinding(VisualElement.StyleProperty, StyleBinding("", ""));
		contentGrid.Children.Add(secondDetailLabel);

		var actionButton = new Button();
		Grid.SetRow(actionButton, 6);
		actionButton.SetBinding(Button.TextProperty, new Binding
		{
			Path = Binding.SelfPath,
			Source = Translate(""),
			Converter = (IValueConverter)Resource("")
		});
		actionButton.AutomationId = "";
		actionButton.SetBinding(Button.CommandProperty, new Binding { Path = nameof(BeforeYouBeginViewModel.NavigateToSignUpClinicLocation) });
		actionButton.SetBinding(VisualElement.StyleProperty, StyleBinding("", ""));
		actionButton.Margin = new Thickness(20, 24, 20, 65);
		actionButton.HorizontalOptions = LayoutOptions.Fill;
		actionButton.VerticalOptions = LayoutOptions.End;
		contentGrid.Children.Add(actionButton);

		scrollView.Content = contentGrid;
		beforeYouBeginLayout.Children.Add(scrollView);
		rootGrid.Children.Add(beforeYouBeginLayout);

		Content = rootGrid;
	}
}
