// Stand-in for CommunityToolkit.Maui: a view with a header that shows or hides its content when tapped.
using Microsoft.Maui.Controls;

namespace CommunityToolkit.Maui.Views
{
    /// <summary>
    /// A ContentView with a <see cref="Header"/> above its Content. Tapping the header toggles
    /// <see cref="IsExpanded"/> (unless the expander is disabled or input-transparent); the content is
    /// shown only while IsExpanded is true. IsExpanded binds two-way.
    /// </summary>
    public class Expander : ContentView
    {
        public static readonly BindableProperty HeaderProperty =
            BindableProperty.Create(nameof(Header), typeof(View), typeof(Expander), null,
                propertyChanged: (bindable, oldValue, newValue) => ((Expander)bindable).ShowHeader());

        public static readonly BindableProperty IsExpandedProperty =
            BindableProperty.Create(nameof(IsExpanded), typeof(bool), typeof(Expander), false, BindingMode.TwoWay,
                propertyChanged: (bindable, oldValue, newValue) => ((Expander)bindable).ShowContent());

        private ContentView _headerHost;
        private ContentPresenter _contentPresenter;

        public Expander()
        {
            // The header and the content are laid out by this template; Content stays ContentView's own
            // Content and appears through the template's ContentPresenter.
            ControlTemplate = new ControlTemplate(BuildLayout);
        }

        public View Header
        {
            get => (View)GetValue(HeaderProperty);
            set => SetValue(HeaderProperty, value);
        }

        public bool IsExpanded
        {
            get => (bool)GetValue(IsExpandedProperty);
            set => SetValue(IsExpandedProperty, value);
        }

        private object BuildLayout()
        {
            if (_headerHost != null)
            {
                _headerHost.Content = null;
            }

            _headerHost = new ContentView();
            _headerHost.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(OnHeaderTapped) });
            _contentPresenter = new ContentPresenter();
            ShowHeader();
            ShowContent();
            return new VerticalStackLayout { Spacing = 0, Children = { _headerHost, _contentPresenter } };
        }

        private void ShowHeader()
        {
            if (_headerHost != null)
            {
                _headerHost.Content = Header;
            }
        }

        private void ShowContent()
        {
            if (_contentPresenter != null)
            {
                _contentPresenter.IsVisible = IsExpanded;
            }
        }

        private void OnHeaderTapped()
        {
            if (!IsEnabled || InputTransparent)
            {
                return;
            }

            IsExpanded = !IsExpanded;
        }
    }
}
