/*
 * Builds the forgot-password email page in code rather than from markup. The page holds a header
 * with a back button, a title, instructions, an email entry, an invalid-email tooltip and a submit
 * button. Each of these is bound to view model properties and commands such as EmailAddress,
 * IsEmailValid, IsEmailErrorVisible and SubmitCommand. Colors and styles come through
 * FindResource, which looks in the page's own dictionary first and then in the application's. Most
 * element styles come from a feature-configuration converter.
 */
using CommunityToolkit.Maui.Behaviors;
using Pelvitix.PellaRel.Application.Core.Behaviors;
using Pelvitix.PellaRel.Application.Core.Converters;
using Pelvitix.PellaRel.Application.Core.Effects;
using Pelvitix.PellaRel.Application.Core.Localization;
using Pelvitix.PellaRel.Application.Core.Views.Base;
using Microsoft.Maui.Controls.Shapes;
using Microsoft.Maui.Controls.Xaml;
using Pelvitix.PellaRel.Application.Core.Controls;
using Pelvitix.PellaRel.Domain.Configuration.Localization;
using AppStrings = Pelvitix.PellaRel.Domain.Configuration.Localization.AppStrings; 

namespace Pelvitix.PellaRel.Application.Core.Views.SignUpSignIn;

/// <summary>
/// EnterEmailPage UI
/// </summary>
public partial class ForgotPasswordEnterEmailView : ContentPage
{
    private const string HeaderStyleKey = "NavigationHeaderStyle";
    private const string HeaderBackgroundKey = "NavigationHeaderBackground";
    private const string BackTextColorKey = "NavigationBackTextColor";
    private const string StyleConverterKey = "FeatureConfigStyleConverter";
    private const string StyleBindingPath = "FeatureConfiguration";
    private const string SeparatorStyleKey = "SeparatorBorderStyle";
    private const string TextColorKey = "MidnightCoolBlue";
    private const string ButtonColorConverterKey = "ButtonEnabledColorConverter";
    private const string SubmitEnabledPath = "IsSubmitButtonEnabled";

    /// <summary>
    /// Translation keys; several also serve as AutomationIds.
    /// </summary>
    private const string BackTextKey = "Back";
    private const string HeaderTitleKey = "ForgotPasswordHeader";
    private const string TitleKey = "ForgotPasswordTitle";
    private const string InstructionsKey = "ForgotPasswordInstructions";
    private const string TooltipTextKey = "InvalidEmailTooltip";
    private const string SubmitKey = "Submit";

    private Grid RootGrid;
    private Entry EmailEntry;

    /// <summary>
    /// Constructor
    /// </summary>
    public ForgotPasswordEnterEmailView()
	{
        InitializeComponent();
    }

    /// <summary>
    /// The page dictionary is filled first so that later FindResource calls can see its converters
    /// before falling back to the application's resources.
    /// </summary>
    private void InitializeComponent()
    {
        #region  Style
        Resources = new ResourceDictionary();
        Style buttonFrameStyle = new Style(typeof(Frame));
        Setter buttonSetter1 = new Setter();
        buttonSetter1.Property = Frame.CornerRadiusProperty;
        buttonSetter1.Value = 0.0f;
        buttonFrameStyle.Setters.Add(buttonSetter1);
        Setter buttonSetter = new Setter();
        buttonSetter.Property = Frame.HasShadowProperty;
        buttonSetter.Value = false;
        buttonFrameStyle.Setters.Add(buttonSetter);
        Resources.Add("buttonFrameStyle", buttonFrameStyle);
        Resources.Add("FeatureConfigFocusConverterForDsnEntry", new Pelvitix.PellaRel.Application.Core.Converters.FocusColorConverterForDsnEntry { });
        Resources.Add("BackButtonImageConverter", new BackButtonImageConverter());
        Resources.Add("FeatureConfigFocusConverterCustomBorder", new BorderFocusColorConverter());
        
        AutomationId = "ForgotPassword";

        #endregion

        RootGrid = new Grid { RowSpacing = 0 };

        var pageGrid = new Grid();
        pageGrid.RowDefinitions.Add(new RowDefinition(GridLength.Auto));
        pageGrid.RowDefinitions.Add(new RowDefinition(GridLength.Auto));
        pageGrid.RowDefinitions.Add(new RowDefinition(GridLength.Star));

        // Navigation header
        var headerGrid = new Grid
        {
            Style = (Style)FindResource(HeaderStyleKey),
            BackgroundColor = (Color)FindResource(HeaderBackgroundKey),
            HeightRequest = 49,
        };

        var backButton = new NavigationBarButton
        {
            BackgroundColor = (Color)FindResource(HeaderBackgroundKey),
            BackTextColor = (Color)FindResource(BackTextColorKey),
            HorizontalOptions = LayoutOptions.Start,
            NavigationText = Translate(BackTextKey),
        };
        backButton.SetValue(NavigationBarButton.NavigationAutomationIdProperty, BackTextKey);
        backButton.SetBinding(NavigationBarButton.NavigationCommandProperty, new Binding("BackCommand"));
        backButton.SetValue(NavigationBarButton.IsBackButtonProperty, true);
        headerGrid.Children.Add(backButton);

        var headerLabel = new Label
        {
            Text = Translate(HeaderTitleKey),
            AutomationId = HeaderTitleKey,
            BackgroundColor = (Color)FindResource(HeaderBackgroundKey),
        };
        headerLabel.SetBinding(VisualElement.StyleProperty, StyleBinding("Header"));
        headerLabel.HorizontalOptions = LayoutOptions.Center;
        headerLabel.VerticalOptions = LayoutOptions.Center;
        headerGrid.Children.Add(headerLabel);
        pageGrid.Children.Add(headerGrid);

        var separator = new Border { Style = (Style)FindResource(SeparatorStyleKey) };
        Grid.SetRow(separator, 1);
        pageGrid.Children.Add(separator);

        // Scrollable content
        var scrollView = new ScrollView
        {
            HorizontalOptions = LayoutOptions.Fill,
            VerticalOptions = LayoutOptions.Fill,
        };
        Grid.SetRow(scrollView, 2);

        var contentGrid = new Grid
        {
            VerticalOptions = LayoutOptions.Fill,
            HorizontalOptions = LayoutOptions.Fill,
            RowSpacing = 0,
            ColumnSpacing = 0,
        };
        contentGrid.RowDefinitions.Add(new RowDefinition(GridLength.Auto));
        contentGrid.RowDefinitions.Add(new RowDefinition(GridLength.Auto));
        contentGrid.RowDefinitions.Add(new RowDefinition(GridLength.Auto));
        contentGrid.RowDefinitions.Add(new RowDefinition(GridLength.Auto));
        contentGrid.RowDefinitions.Add(new RowDefinition(GridLength.Star));

        var titleLabel = new Label
        {
            Text = Translate(TitleKey),
            AutomationId = TitleKey,
        };
        titleLabel.SetBinding(VisualElement.StyleProperty, StyleBinding("Title"));
        titleLabel.LineHeight = 0.99;
        titleLabel.FontSize = 28;
        titleLabel.HorizontalOptions = LayoutOptions.Fill;
        titleLabel.Margin = new Thickness(21, 17, 19, 0);
        titleLabel.TextColor = (Color)FindResource(TextColorKey);
        Grid.SetRow(titleLabel, 0);
        contentGrid.Children.Add(titleLabel);

        var instructionsLabel = new Label
        {
            Text = Translate(InstructionsKey),
            AutomationId = InstructionsKey,
        };
        instructionsLabel.SetBinding(VisualElement.StyleProperty, StyleBinding("Description"));
        instructionsLabel.Margin = new Thickness(16, 20, 16, 0);
        instructionsLabel.LineHeight = 1.17;
        instructionsLabel.HorizontalOptions = LayoutOptions.Fill;
        Grid.SetRow(instructionsLabel, 1);
        contentGrid.Children.Add(instructionsLabel);

        // Email entry inside its border
        var emailBorder = new BorderControl { HeightRequest = 46 };
        Grid.SetRow(emailBorder, 2);
        emailBorder.SetBinding(BorderControl.IsControlFocusedProperty, new Binding(nameof(BorderControl.IsControlFocused)));
        emailBorder.Margin = new Thickness(15, 14, 15, 0);

        EmailEntry = new Entry();
        EmailEntry.SetBinding(Entry.TextProperty, new Binding("EmailAddress"));
        EmailEntry.SetBinding(VisualElement.StyleProperty, StyleBinding("EntryText"));
        EmailEntry.FontSize = 15f;
        EmailEntry.HeightRequest = 44f;
        EmailEntry.Margin = new Thickness(5);
        EmailEntry.AutomationId = "EmailEntry";
        EmailEntry.VerticalOptions = LayoutOptions.Fill;
        EmailEntry.HorizontalOptions = LayoutOptions.Fill;
        EmailEntry.SetValue(Entry.MaxLengthProperty, Domain.Utils.AppConstants.EmailEntryMaxChars);
        EmailEntry.SetValue(Entry.KeyboardProperty, Keyboard.Create(KeyboardFlags.Spellcheck | KeyboardFlags.Suggestions | KeyboardFlags.CapitalizeNone));
        EmailEntry.TextColor = (Color)FindResource(TextColorKey);
        EmailEntry.Effects.Add(new HandleTextPaddingEffect());
        EmailEntry.Effects.Add(new ValidateLengthEffect { MaxLength = AppConstants.EmailEntryMaxChars });

        var textChangedBehavior = new EventToCommandBehavior
        {
            EventName = AppConstants.TextChanged,
        };
        textChangedBehavior.SetBinding(EventToCommandBehavior.CommandProperty, new Binding(nameof(MedBaseViewModel.ClickedClearBtn)));
        EmailEntry.Behaviors.Add(textChangedBehavior);

        var unfocusedBehavior = new EventToCommandBehavior
        {
            EventName = "Unfocused",
        };
        unfocusedBehavior.SetBinding(EventToCommandBehavior.CommandProperty, new Binding("EmailUnfocusedCommand"));
        EmailEntry.Behaviors.Add(unfocusedBehavior);

        var emailValidator = new EmailValidator();
        emailValidator.SetBinding(ValidationBehavior.IsValidProperty, new Binding("IsEmailValid"));
        emailValidator.Flags = ValidationFlags.ValidateOnAttaching | ValidationFlags.ValidateOnFocusing | ValidationFlags.ValidateOnUnfocusing;
        EmailEntry.Behaviors.Add(emailValidator);

        emailBorder.Content = EmailEntry;
        contentGrid.Children.Add(emailBorder);

        // Invalid email tooltip
        var tooltipControl = new TooltipControl();
        Grid.SetRow(tooltipControl, 3);
        tooltipControl.ToolTipIsFillType = true;
        tooltipControl.ToolTipAlignment = AppStrings.RightTopToolTipArrow;
        tooltipControl.ToolTipColor = Color.FromArgb("#048800");
        tooltipControl.Padding = new Thickness(0);
        tooltipControl.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsEmailErrorVisible"));
        tooltipControl.HorizontalOptions = LayoutOptions.Fill;
        tooltipControl.Margin = new Thickness(16, 14);

        var tooltipLabel = new Label
        {
            Text = Translate(TooltipTextKey),
            AutomationId = "InvalidEmailTooltipLabel",
        };
        tooltipLabel.SetBinding(VisualElement.StyleProperty, StyleBinding("Tooltip"));
        tooltipLabel.FontSize = 15;
        tooltipLabel.LineHeight = 1.17;
        tooltipLabel.Margin = new Thickness(0, 9, 0, 8);
        tooltipLabel.TextColor = (Color)FindResource(TextColorKey);
        tooltipControl.Content = tooltipLabel;
        contentGrid.Children.Add(tooltipControl);

        // Submit button
        var submitButton = new Button();
        Grid.SetRow(submitButton, 4);
        submitButton.Text = Translate(SubmitKey);
        submitButton.SetBinding(Button.CommandProperty, new Binding("SubmitCommand"));
        submitButton.AutomationId = SubmitKey;
        submitButton.Margin = new Thickness(20, 10, 20, 65);
        submitButton.SetBinding(VisualElement.BackgroundColorProperty, new Binding(SubmitEnabledPath, converter: (IValueConverter)FindResource(ButtonColorConverterKey)));
        submitButton.SetBinding(VisualElement.StyleProperty, StyleBinding("Button"));
        submitButton.HorizontalOptions = LayoutOptions.Fill;
        submitButton.VerticalOptions = LayoutOptions.End;
        submitButton.SetBinding(VisualElement.IsEnabledProperty, new Binding(SubmitEnabledPath));
        contentGrid.Children.Add(submitButton);

        scrollView.Content = contentGrid;
        pageGrid.Children.Add(scrollView);
        RootGrid.Children.Add(pageGrid);
        Content = RootGrid;
    }

    /// <summary>
    /// The style is derived from FeatureConfiguration through the converter, with the element's
    /// role (for example "Title" or "Button") as the parameter.
    /// </summary>
    private Binding StyleBinding(string converterParameter)
    {
        return new Binding(StyleBindingPath, converter: (IValueConverter)FindResource(StyleConverterKey), converterParameter: converterParameter);
    }

    /// <summary>
    /// A key missing from the page falls through to the application's dictionary, whose indexer
    /// throws on an absent key. When there is no current application, null is returned.
    /// </summary>
    private object FindResource(string key)
    {
        if (Resources.TryGetValue(key, out var value))
        {
            return value;
        }

        return Microsoft.Maui.Controls.Application.Current?.Resources[key];
    }

    private static string Translate(string key)
    {
        return (string)((IMarkupExtension)new TranslateExtension { Text = key }).ProvideValue(null);
    }
}
