/*
 * Wraps a single ImageButton in a horizontal stack and mirrors nine bindable properties onto it.
 * Every property uses one change callback, OnButtonChanged, which rebuilds the whole button from
 * the current values of all properties rather than from the one that changed, so the order in
 * which a page sets them does not matter. The constructor runs the same callback once so the
 * defaults are applied before any binding arrives. When both role flags are set, the menu role
 * wins over the back role.
 */
using System.Windows.Input;
using Pelvitix.PellaRel.Application.Core.Behaviors;

namespace Pelvitix.PellaRel.Application.Core.Controls
{
    /// <summary>
    /// The button at the top of a page: the back button, or the menu button that opens the side
    /// menu. Tapping it runs NavigationCommand.
    /// </summary>
    public class NavigationBarButton : ContentView
    {
        /// <summary>
        /// Each property registers OnButtonChanged, and the callback ignores its old and new value
        /// arguments, which is why the constructor can pass nulls.
        /// </summary>
        public static readonly BindableProperty NavigationCommandProperty =
            BindableProperty.Create(nameof(NavigationCommand), typeof(ICommand), typeof(NavigationBarButton), null, propertyChanged: OnButtonChanged);

        public static readonly BindableProperty NavigationAutomationIdProperty =
            BindableProperty.Create(nameof(NavigationAutomationId), typeof(string), typeof(NavigationBarButton), null, propertyChanged: OnButtonChanged);

        public static readonly BindableProperty IsBackButtonProperty =
            BindableProperty.Create(nameof(IsBackButton), typeof(bool), typeof(NavigationBarButton), false, propertyChanged: OnButtonChanged);

        public static readonly BindableProperty IsMenuButtonProperty =
            BindableProperty.Create(nameof(IsMenuButton), typeof(bool), typeof(NavigationBarButton), false, propertyChanged: OnButtonChanged);

        public static readonly BindableProperty MenuButtonColorProperty =
            BindableProperty.Create(nameof(MenuButtonColor), typeof(Color), typeof(NavigationBarButton), null, propertyChanged: OnButtonChanged);

        public static readonly BindableProperty NavigationTextProperty =
            BindableProperty.Create(nameof(NavigationText), typeof(string), typeof(NavigationBarButton), null, propertyChanged: OnButtonChanged);

        public static readonly BindableProperty ProfileIconWidthProperty =
            BindableProperty.Create(nameof(ProfileIconWidth), typeof(double), typeof(NavigationBarButton), 24d, propertyChanged: OnButtonChanged);

        public static readonly BindableProperty ProfileIconHeightProperty =
            BindableProperty.Create(nameof(ProfileIconHeight), typeof(double), typeof(NavigationBarButton), 24d, propertyChanged: OnButtonChanged);

        public static readonly BindableProperty BackTextColorProperty =
            BindableProperty.Create(nameof(BackTextColor), typeof(Color), typeof(NavigationBarButton), null, propertyChanged: OnButtonChanged);

        /// <summary>
        /// This is the only child control; HorizontalOptions Start keeps it at the left of the
        /// stack instead of stretched across it.
        /// </summary>
        private readonly ImageButton v_Button = new ImageButton { HorizontalOptions = LayoutOptions.Start };

        public NavigationBarButton()
        {
            Content = new HorizontalStackLayout { Children = { v_Button } };
            // Bindable defaults never raise propertyChanged, so without this call the button would
            // not get the 24 by 24 size until some property changed; after it the button is 24 by
            // 24 and has no image.
            OnButtonChanged(this, null, null);
        }

        public ICommand NavigationCommand
        {
            get => (ICommand)GetValue(NavigationCommandProperty);
            set => SetValue(NavigationCommandProperty, value);
        }

        public string NavigationAutomationId
        {
            get => (string)GetValue(NavigationAutomationIdProperty);
            set => SetValue(NavigationAutomationIdProperty, value);
        }

        public bool IsBackButton
        {
            get => (bool)GetValue(IsBackButtonProperty);
            set => SetValue(IsBackButtonProperty, value);
        }

        public bool IsMenuButton
        {
            get => (bool)GetValue(IsMenuButtonProperty);
            set => SetValue(IsMenuButtonProperty, value);
        }

        public Color MenuButtonColor
        {
            get => (Color)GetValue(MenuButtonColorProperty);
            set => SetValue(MenuButtonColorProperty, value);
        }

        public string NavigationText
        {
            get => (string)GetValue(NavigationTextProperty);
            set => SetValue(NavigationTextProperty, value);
        }

        public double ProfileIconWidth
        {
            get => (double)GetValue(ProfileIconWidthProperty);
            set => SetValue(ProfileIconWidthProperty, value);
        }

        public double ProfileIconHeight
        {
            get => (double)GetValue(ProfileIconHeightProperty);
            set => SetValue(ProfileIconHeightProperty, value);
        }

        /// <summary>
        /// The colour of the back button's arrow.
        /// </summary>
        public Color BackTextColor
        {
            get => (Color)GetValue(BackTextColorProperty);
            set => SetValue(BackTextColorProperty, value);
        }

        private static void OnButtonChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var view = (NavigationBarButton)bindable;
            // The command is copied on every change, so clearing NavigationCommand also clears the
            // button's command.
            view.v_Button.Command = view.NavigationCommand;
            // The inner button takes its id from the first non-null NavigationAutomationId only;
            // later values are ignored.
            if (view.v_Button.AutomationId == null && view.NavigationAutomationId != null)
            {
                // An element's AutomationId can be given once.
                view.v_Button.AutomationId = view.NavigationAutomationId;
            }

            // With IsMenuButton and IsBackButton both true the image is menu_icon.png, and with
            // neither set the button shows no image.
            view.v_Button.Source = view.IsMenuButton ? "menu_icon.png" : view.IsBackButton ? "back_icon.png" : null;
            // Only the menu role gets a background colour; in every other role the background is
            // set to null.
            view.v_Button.BackgroundColor = view.IsMenuButton ? view.MenuButtonColor : null;
            view.v_Button.WidthRequest = view.ProfileIconWidth;
            view.v_Button.HeightRequest = view.ProfileIconHeight;
            // NavigationText is never drawn; it becomes the description that screen readers
            // announce for the button.
            SemanticProperties.SetDescription(view.v_Button, view.NavigationText);
            // The tint is applied only to a back button that has a colour.
            if (view.IsBackButton && view.BackTextColor != null)
            {
                BindableIconTint.SetTintColor(view.v_Button, view.BackTextColor);
            }
        }
    }
}
