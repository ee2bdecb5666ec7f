/*
 * Builds the forgot-password email page in code: a navigation bar, a header, an email entry with
 * validation behaviours and a tooltip, and a reset button, all bound to view-model properties.
 * InitializeComponent registers RootGrid and EmailEntry in the name scope before filling them.
 * FindResource searches the page resources first, then the application resources, and throws if
 * neither holds the key.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using CommunityToolkit.Maui.Behaviors;
using Pelvitix.PellaRel.Application.Core.Behaviors;
using Pelvitix.PellaRel.Application.Core.Controls;
using Pelvitix.PellaRel.Application.Core.Converters;
using Pelvitix.PellaRel.Application.Core.Effects;
using Pelvitix.PellaRel.Application.Core.Localization;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Internals;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Graphics;

namespace Pelvitix.PellaRel.Application.Core.Views.SignUpSignIn;

public partial class ForgotPasswordEnterEmailView : ContentPage
{
	[MemberNotNull("RootGrid")]
	[MemberNotNull("EmailEntry")]
	private void InitializeComponent()
	{
		Style frameStyle = new Style(typeof(Frame));
		frameStyle.Setters.Add(new Setter { Property = Microsoft.Maui.Controls.Frame.HasShadowProperty, Value = false });
		frameStyle.Setters.Add(new Setter { Property = Microsoft.Maui.Controls.Frame.CornerRadiusProperty, Value = 0f });

		ResourceDictionary resources = new ResourceDictionary();
		resources.Add("Frame_Box", frameStyle);
		resources.Add("focusColorConverterForDsnEntry", new FocusColorConverterForDsnEntry());
		resources.Add("backButtonImageConverter", new BackButtonImageConverter());
		resources.Add("borderFocusColorConverter", new BorderFocusColorConverter());
		Resources = resources;
		AutomationId = "Enter Email Page";

		Grid rootGrid = new Grid();
		Entry emailEntry = new Entry();

		INameScope nameScope = NameScope.GetNameScope(this) ?? new NameScope();
		NameScope.SetNameScope(this, nameScope);
		nameScope.RegisterName("RootGrid", rootGrid);
		if (rootGrid.StyleId == null)
		{
			rootGrid.StyleId = "RootGrid";
		}
		nameScope.RegisterName(nameof(EmailEntry), emailEntry);
		if (emailEntry.StyleId == null)
		{
			emailEntry.StyleId = nameof(EmailEntry);
		}
		RootGrid = rootGrid;
		EmailEntry = emailEntry;

		Grid pageGrid = new Grid { RowSpacing = 0.0 };
		pageGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
		pageGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
		pageGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

		Grid navigationBarGrid = new Grid
		{
			Style = (Style)FindResource("Card_Box"),
			BackgroundColor = (Color)FindResource("Pelvitix-Blue"),
			HeightRequest = 49.0
		};

		NavigationBarButton backButton = new NavigationBarButton
		{
			BackgroundColor = (Color)FindResource("Pelvitix-Blue"),
			BackTextColor = (Color)FindResource("Gray-500"),
			HorizontalOptions = LayoutOptions.Start,
			NavigationText = Translate("TitleForgotPassword")
		};
		backButton.SetValue(NavigationBarButton.NavigationAutomationIdProperty, "TitleForgotPassword");
		backButton.SetBinding(NavigationBarButton.NavigationCommandProperty, new Binding("OnBackPress"));
		backButton.SetValue(NavigationBarButton.IsBackButtonProperty, true);
		navigationBarGrid.Children.Add(backButton);

		Label titleLabel = new Label
		{
			Text = Translate("AtwellEmailResetPassword"),
			AutomationId = "AtwellEmailResetPassword",
			BackgroundColor = (Color)FindResource("Pelvitix-Blue")
		};
		titleLabel.SetBinding(VisualElement.StyleProperty, CreateFontStyleBinding("NavigationTitle"));
		titleLabel.HorizontalOptions = LayoutOptions.Center;
		titleLabel.VerticalOptions = LayoutOptions.Center;
		navigationBarGrid.Children.Add(titleLabel);
		pageGrid.Children.Add(navigationBarGrid);

		Border navigationBarLine = new Border();
		Grid.SetRow(navigationBarLine, 1);
		navigationBarLine.Style = (Style)FindResource("LineNavigationBottomBar");
		pageGrid.Children.Add(navigationBarLine);

		ScrollView scrollView = new ScrollView
		{
			HorizontalOptions = LayoutOptions.Fill,
			VerticalOptions = LayoutOptions.Fill
		};
		Grid.SetRow(scrollView, 2);

		Grid contentGrid = new Grid
		{
			RowDefinitions = new RowDefinitionCollection(
				new RowDefinition(GridLength.Auto),
				new RowDefinition(GridLength.Auto),
				new RowDefinition(GridLength.Auto),
				new RowDefinition(GridLength.Auto),
				new RowDefinition(GridLength.Star)),
			VerticalOptions = LayoutOptions.Fill,
			HorizontalOptions = LayoutOptions.Fill,
			RowSpacing = 0.0,
			ColumnSpacing = 0.0
		};

		Label headerLabel = new Label();
		Grid.SetRow(headerLabel, 0);
		headerLabel.Text = Translate("AtwellQAEnterEmailFieldTitle");
		headerLabel.AutomationId = "AtwellQAEnterEmailFieldTitle";
		headerLabel.SetBinding(VisualElement.StyleProperty, CreateFontStyleBinding("HeaderText"));
		headerLabel.LineHeight = 0.99;
		headerLabel.FontSize = 28.0;
		headerLabel.HorizontalOptions = LayoutOptions.Fill;
		headerLabel.Margin = new Thickness(21.0, 17.0, 19.0, 0.0);
		headerLabel.TextColor = (Color)FindResource("Gray-700");
		contentGrid.Children.Add(headerLabel);

		Label subHeaderLabel = new Label();
		Grid.SetRow(subHeaderLabel, 1);
		subHeaderLabel.Text = Translate("AtwellEmailSubText");
		subHeaderLabel.AutomationId = "AtwellEmailSubText";
		subHeaderLabel.SetBinding(VisualElement.StyleProperty, CreateFontStyleBinding("SubHeaderText"));
		subHeaderLabel.Margin = new Thickness(16.0, 20.0, 16.0, 0.0);
		subHeaderLabel.LineHeight = 1.17;
		subHeaderLabel.HorizontalOptions = LayoutOptions.Fill;
		contentGrid.Children.Add(subHeaderLabel);

		BorderControl emailBorder = new BorderControl();
		Grid.SetRow(emailBorder, 2);
		emailBorder.HeightRequest = 46.0;
		emailBorder.SetBinding(BorderControl.IsControlFocusedProperty, new Binding("EmailEntryFocussed"));
		emailBorder.Margin = new Thickness(15.0, 14.0, 15.0, 0.0);

		emailEntry.SetBinding(Entry.TextProperty, new Binding("Email"));
		emailEntry.SetBinding(VisualElement.StyleProperty, CreateFontStyleBinding("EntryText"));
		emailEntry.FontSize = 15.0;
		emailEntry.HeightRequest = 44.0;
		emailEntry.Margin = new Thickness(5.0);
		emailEntry.AutomationId = "Email field";
		emailEntry.VerticalOptions = LayoutOptions.Fill;
		emailEntry.HorizontalOptions = LayoutOptions.Fill;
		emailEntry.MaxLength = 254;
		emailEntry.Keyboard = Keyboard.Email;
		emailEntry.TextColor = (Color)FindResource("Gray-700");
		emailEntry.Effects.Add(new HandleTextPaddingEffect());
		emailEntry.Effects.Add(new ValidateLengthEffect { MaxLength = 254 });

		EventToCommandBehavior textChangedBehavior = new EventToCommandBehavior { EventName = "TextChanged" };
		textChangedBehavior.SetBinding(EventToCommandBehavior.CommandProperty, new Binding("OnEmailEntryTextChanged"));
		emailEntry.Behaviors.Add(textChangedBehavior);

		EventToCommandBehavior focusedBehavior = new EventToCommandBehavior { EventName = "Focused" };
		focusedBehavior.SetBinding(EventToCommandBehavior.CommandProperty, new Binding("OnEmailEntryFocused"));
		emailEntry.Behaviors.Add(focusedBehavior);

		EmailValidator emailValidator = new EmailValidator();
		emailValidator.SetBinding(ValidationBehavior.IsValidProperty, new Binding("IsEmailValid"));
		emailValidator.Flags = ValidationFlags.ValidateOnValueChanged;
		emailEntry.Behaviors.Add(emailValidator);

		emailBorder.Content = emailEntry;
		contentGrid.Children.Add(emailBorder);

		TooltipControl emailTooltip = new TooltipControl();
		Grid.SetRow(emailTooltip, 3);
		emailTooltip.SetValue(TooltipControl.ToolTipIsFillTypeProperty, false);
		emailTooltip.SetValue(TooltipControl.ToolTipAlignmentProperty, "Below");
		emailTooltip.ToolTipColor = (Color)FindResource("Gray-900");
		emailTooltip.Padding = new Thickness(0.0);
		emailTooltip.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsEmailErrorVisible"));
		emailTooltip.HorizontalOptions = LayoutOptions.Fill;
		emailTooltip.Margin = new Thickness(16.0, 14.0);

		Label tooltipLabel = new Label
		{
			Text = Translate("EmailConfirmation"),
			AutomationId = "DSNLabelText"
		};
		tooltipLabel.SetBinding(VisualElement.StyleProperty, CreateFontStyleBinding("TooltipText"));
		tooltipLabel.FontSize = 15.0;
		tooltipLabel.LineHeight = 1.17;
		tooltipLabel.Margin = new Thickness(0.0, 9.0, 0.0, 8.0);
		tooltipLabel.TextColor = (Color)FindResource("Gray-700");
		emailTooltip.Content = tooltipLabel;
		contentGrid.Children.Add(emailTooltip);

		Button resetPasswordButton = new Button();
		Grid.SetRow(resetPasswordButton, 4);
		resetPasswordButton.Text = Translate("BtnResetPassword");
		resetPasswordButton.SetBinding(Button.CommandProperty, new Binding("OnResetPasswordClicked"));
		resetPasswordButton.AutomationId = "BtnResetPassword";
		resetPasswordButton.Margin = new Thickness(20.0, 10.0, 20.0, 65.0);
		resetPasswordButton.SetBinding(VisualElement.BackgroundColorProperty,
			new Binding("AreAllFieldsValid", converter: (IValueConverter)FindResource("buttonBackgroundColorConverter")));
		resetPasswordButton.SetBinding(VisualElement.StyleProperty, CreateFontStyleBinding("PrimaryButton"));
		resetPasswordButton.HorizontalOptions = LayoutOptions.Fill;
		resetPasswordButton.VerticalOptions = LayoutOptions.End;
		resetPasswordButton.SetBinding(VisualElement.IsEnabledProperty, new Binding("AreAllFieldsValid"));
		contentGrid.Children.Add(resetPasswordButton);

		scrollView.Content = contentGrid;
		pageGrid.Children.Add(scrollView);
		rootGrid.Children.Add(pageGrid);
		Content = rootGrid;
	}

	private Binding CreateFontStyleBinding(string styleName)
	{
		// Every font-style binding reads IsBoldFont and passes styleName as the converter
		// parameter. fontAttributesConverter is not in the page dictionary, so it must come from
		// the application resources, or FindResource throws.
		return new Binding("IsBoldFont",
			converter: (IValueConverter)FindResource("fontAttributesConverter"),
			converterParameter: styleName);
	}

	private object FindResource(string key)
	{
		// The page dictionary is searched first, so a key defined in both places resolves to the
		// page's value.
		if (Resources.TryGetValue(key, out object value))
		{
			return value;
		}
		ResourceDictionary applicationResources = Microsoft.Maui.Controls.Application.Current?.Resources;
		if (applicationResources != null && applicationResources.TryGetValue(key, out value))
		{
			return value;
		}
		throw new KeyNotFoundException("StaticResource not found for key " + key);
	}

	private static string Translate(string key)
	{
		return (string)((IMarkupExtension)new TranslateExtension { Text = key }).ProvideValue(null);
	}
}
