/*
 * Builds the sign-up/sign-in page in code: a five-row grid holds a menu button, a tinted logo, two
 * labels and a bottom-aligned stack whose buttons bind to view-model navigation commands. Colors,
 * converters and texts come from application resources and translation.
 */
using System.Diagnostics.CodeAnalysis;
using CommunityToolkit.Maui.Behaviors;
using CommunityToolkit.Maui.Core;
using Pelvitix.PellaRel.Application.Core.Controls;
using Pelvitix.PellaRel.Application.Core.Localization;
using Pelvitix.PellaRel.Application.Core.ViewModels.SignUpSignIn;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Controls.Xaml.Internals;
using Microsoft.Maui.Graphics;


namespace Pelvitix.PellaRel.Application.Core.Views.SignUpSignIn;
public partial class SignUpSignInView : ContentPage
{
	private SignUpSignInView Login;
	private Grid RootGrid;

	public SignUpSignInView()
	{
		InitializeComponent();
	}

	/// <summary>
	/// The attribute tells the compiler that Login and RootGrid are non-null once this method
	/// returns.
	/// </summary>
	[MemberNotNull(nameof(Login), nameof(RootGrid))]
	private void InitializeComponent()
	{
		var ContentGrid = new Grid();
		var ButtonStack = new VerticalStackLayout();
		RootGrid = new Grid();

		Login = this;

		BackgroundColor = (Color)GetResource("")!;
		SetValue(AutomationIdProperty, "");

		var StatusBar = new StatusBarBehavior
		{
			StatusBarColor = (Color)GetResource("")!
		};
		StatusBar.SetValue(StatusBarBehavior.StatusBarStyleProperty, StatusBarStyle.DarkContent);
		Behaviors.Add(StatusBar);

		RootGrid.RowDefinitions = new RowDefinitionCollection(new RowDefinition(GridLength.Star));
		ContentGrid.RowDefinitions = new RowDefinitionCollection(
			new RowDefinition(GridLength.Auto),
			new RowDefinition(GridLength.Auto),
			new RowDefinition(GridLength.Star),
			new RowDefinition(GridLength.Auto),
			new RowDefinition(GridLength.Auto));
		ContentGrid.RowSpacing = 0d;

		var NavigationBar = new NavigationBarButton();
		NavigationBar.SetValue(NavigationBarButton.NavigationAutomationIdProperty, "");
		NavigationBar.SetBinding(NavigationBarButton.NavigationCommandProperty, new Binding(nameof(SignUpSignInViewModel.OpenSettingsCommand)));
		NavigationBar.SetValue(NavigationBarButton.IsMenuButtonProperty, true);
		NavigationBar.MenuButtonColor = (Color)GetResource("")!;
		NavigationBar.Margin = new Thickness(0d, 16d, 0d, 0d);
		ContentGrid.Children.Add(NavigationBar);

		var LogoGrid = new VerticalStackLayout
		{
			Margin = new Thickness(20d, 39d, 20d, 77d),
			HorizontalOptions = LayoutOptions.Start,
			WidthRequest = 103d
		};
		Grid.SetRow(LogoGrid, 1);

		var PelvitixImage = new Image
		{
			Source = ImageSource.FromFile(""),
			AutomationId = "",
			HeightRequest = 17d,
			HorizontalOptions = LayoutOptions.Fill,
			VerticalOptions = LayoutOptions.Fill
		};
		PelvitixImage.Behaviors.Add(new IconTintColorBehavior { TintColor = (Color)GetResource("")! });
		LogoGrid.Children.Add(PelvitixImage);
		ContentGrid.Children.Add(LogoGrid);

		var VersionLabel = new Label
		{
			AutomationId = "",
			Text = Translate(""),
			HorizontalOptions = LayoutOptions.Start
		};
		Grid.SetRow(VersionLabel, 4);
		VersionLabel.SetBinding(VisualElement.StyleProperty, new Binding(Binding.SelfPath, converter: (IValueConverter)GetResource("")!, converterParameter: ""));
		VersionLabel.Margin = new Thickness(20d, 0d, 20d, 0d);
		ContentGrid.Children.Add(VersionLabel);

		var SignInLabel = new Label
		{
			AutomationId = "",
			Text = Translate(""),
			HorizontalOptions = LayoutOptions.Start
		};
		Grid.SetRow(SignInLabel, 3);
		SignInLabel.SetBinding(VisualElement.StyleProperty, new Binding(Binding.SelfPath, converter: (IValueConverter)GetResource("")!, converterParameter: ""));
		SignInLabel.Margin = new Thickness(20d, 0d, 20d, 0d);
		ContentGrid.Children.Add(SignInLabel);

		Grid.SetRow(ButtonStack, 2);
		ButtonStack.VerticalOptions = LayoutOptions.End;
		ButtonStack.Margin = new Thickness(20d, 16d, 20d, 64d);
		ButtonStack.Spacing = 0d;

		var LogInButton = new Button();
		LogInButton.SetBinding(Button.CommandProperty, new Binding(nameof(SignUpSignInViewModel.NavigateToClinicLocation)));
		LogInButton.AutomationId = "";
		LogInButton.SetBinding(VisualElement.StyleProperty, new Binding(Binding.SelfPath, converter: (IValueConverter)GetResource("")!, converterParameter: ""));
		LogInButton.BackgroundColor = (Color)GetResource("")!;
		LogInButton.Text = Translate("");
		LogInButton.Margin = new Thickness(0d, 0d, 0d, 8d);
		ButtonStack.Children.Add(LogInButton);

		var SignUpButton = new Button();
		SignUpButton.SetBinding(Button.CommandProperty, new Binding(nameof(SignUpSignInViewModel.NavigateToBeforeYouBegin)));
		SignUpButton.AutomationId = "";
		SignUpButton.SetBinding(VisualElement.StyleProperty, new Binding(Binding.SelfPath, converter: (IValueConverter)GetResource("")!, converterParameter: ""));
		SignUpButton.Text = Translate("");
		ButtonStack.Children.Add(SignUpButton);

		ContentGrid.Children.Add(ButtonStack);
		RootGrid.Children.Add(ContentGrid);
		Content = RootGrid;
	}

	/// <summary>
	/// Searches only the current application's resources and returns null for an absent key, so
	/// Application.Current must exist before the page is built.
	/// </summary>
	private static object? GetResource(string key) =>
		Microsoft.Maui.Controls.Application.Current!.Resources.TryGetValue(key, out var value) ? value : null;

	private static string Translate(string key) =>
		(string)((IMarkupExtension)new TranslateExtension { Text = key }).ProvideValue(new XamlServiceProvider());
}
