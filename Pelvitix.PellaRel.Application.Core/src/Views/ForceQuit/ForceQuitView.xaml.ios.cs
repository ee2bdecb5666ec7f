/*
 * Builds this page's visual tree in code. It registers names, fills the page resources with a
 * converter and a Frame style, then nests grids, a scroll view, labels, an image, a framed stack
 * of messages and link buttons, and a submit button. Texts come from Translate, resources from
 * FindResource, and styles from CreateStyleBinding.
 */
#nullable disable
using Pelvitix.PellaRel.Application.Core.Converters;
using Pelvitix.PellaRel.Application.Core.Localization;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Internals;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Controls.Xaml.Internals;
using Microsoft.Maui.Graphics;

namespace Pelvitix.PellaRel.Application.Core.Views.ForceQuit
{
    [global::Microsoft.Maui.Controls.Xaml.XamlFilePathAttribute(@"Views\ForceQuit\ForceQuitView.xaml")]
    public partial class ForceQuitView: global::Microsoft.Maui.Controls.ContentPage
    {
        /// <summary>
        /// Resources must be assigned before the frame's style lookup, since that key exists only
        /// in the page dictionary.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Maui.Controls.SourceGen", "1.0.0.0")]
        [global::System.Diagnostics.CodeAnalysis.MemberNotNullAttribute("ForceQuit")]
        [global::System.Diagnostics.CodeAnalysis.MemberNotNullAttribute("RootGrid")]
        [global::System.Diagnostics.CodeAnalysis.MemberNotNullAttribute("btnSubmit")]
        private void InitializeComponent(int state)
        {
            var borderFocusColorConverter = new BorderFocusColorConverter();
            var resources = new ResourceDictionary();
            var frameStyle = new Style(typeof(Frame));
            var rootGrid = new Grid();
            var contentGrid = new Grid();
            var headerGrid = new Grid();
            var scrollView = new ScrollView();
            var scrollGrid = new Grid();
            var titleLabel = new Label();
            var image = new Image();
            var frame = new Frame();
            var stackLayout = new StackLayout();
            var firstMessageLabel = new Label();
            var secondMessageLabel = new Label();
            var firstLinkButton = new Button();
            var secondLinkButton = new Button();
            var submitButton = new Button();

            INameScope nameScope = NameScope.GetNameScope(this) ?? new NameScope();
            NameScope.SetNameScope(this, nameScope);
            nameScope.RegisterName(EncodedStrings.Decode("", 50375), this);
            if (StyleId == null)
                StyleId = EncodedStrings.Decode("", 50375);
            nameScope.RegisterName(EncodedStrings.Decode("⩺⩇⩇⩜⩯⩚⩁⩌", 10792), rootGrid);
            if (rootGrid.StyleId == null)
                rootGrid.StyleId = EncodedStrings.Decode("⩺⩇⩇⩜⩯⩚⩁⩌", 10792);
            nameScope.RegisterName(EncodedStrings.Decode("", 34809), submitButton);
            if (submitButton.StyleId == null)
                submitButton.StyleId = EncodedStrings.Decode("", 34809);
            ForceQuit = this;
            RootGrid = rootGrid;
            btnSubmit = submitButton;

            Resources = resources;
            resources.Add(EncodedStrings.Decode("", 7219), borderFocusColorConverter);
            frameStyle.Setters.Add(new Setter { Property = Frame.HasShadowProperty, Value = true });
            frameStyle.Setters.Add(new Setter { Property = Frame.CornerRadiusProperty, Value = 0f });
            frameStyle.Setters.Add(new Setter { Property = Frame.BorderColorProperty, Value = FindResource(EncodedStrings.Decode("", 47352)) });
            resources.Add(EncodedStrings.Decode("", 59844), frameStyle);

            SetValue(FlowDirectionProperty, Device.FlowDirection);
            SetValue(Microsoft.Maui.Controls.PlatformConfiguration.iOSSpecific.Page.UseSafeAreaProperty, true);
            NavigationPage.SetHasBackButton(this, false);
            NavigationPage.SetHasNavigationBar(this, false);
            BackgroundColor = (Color)FindResource(EncodedStrings.Decode("", 33263));

            rootGrid.HorizontalOptions = LayoutOptions.FillAndExpand;
            rootGrid.VerticalOptions = LayoutOptions.FillAndExpand;
            rootGrid.RowSpacing = 0d;

            contentGrid.HorizontalOptions = LayoutOptions.FillAndExpand;
            contentGrid.VerticalOptions = LayoutOptions.FillAndExpand;
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

            headerGrid.Style = (Style)FindResource(EncodedStrings.Decode("", 17745));
            Grid.SetRow(headerGrid, 0);
            contentGrid.Children.Add(headerGrid);

            Grid.SetRow(scrollView, 1);
            scrollView.Margin = new Thickness(0d, 0d, 0d, 0d);

            scrollGrid.RowSpacing = 0d;
            scrollGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            scrollGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            scrollGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            scrollGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            scrollGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            scrollGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            scrollGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            Grid.SetRow(titleLabel, 0);
            Grid.SetColumn(titleLabel, 0);
            titleLabel.Margin = new Thickness(16d, 48d, 16d, 10d);
            Grid.SetColumnSpan(titleLabel, 3);
            titleLabel.Text = (string)Translate(EncodedStrings.Decode("", 24190), titleLabel, Label.TextProperty);
            titleLabel.SetBinding(StyleProperty, CreateStyleBinding(EncodedStrings.Decode("", 31256)));
            titleLabel.HorizontalOptions = LayoutOptions.Start;
            titleLabel.VerticalOptions = LayoutOptions.Center;
            scrollGrid.Children.Add(titleLabel);

            image.Source = ImageSource.FromFile(EncodedStrings.Decode("", 14524));
            Grid.SetRow(image, 1);
            Grid.SetColumnSpan(image, 3);
            image.HorizontalOptions = LayoutOptions.Center;
            image.Aspect = Aspect.AspectFit;
            scrollGrid.Children.Add(image);

            Grid.SetRow(frame, 2);
            Grid.SetColumn(frame, 0);
            frame.Margin = new Thickness(32d, 40d, 31d, 0d);
            Grid.SetColumnSpan(frame, 3);
            frame.Style = (Style)FindResource(EncodedStrings.Decode("", 59844));
            frame.HasShadow = true;
            frame.Padding = new Thickness(0d);
            frame.BorderColor = (Color)FindResource(EncodedStrings.Decode("", 60603));
            frame.HorizontalOptions = LayoutOptions.FillAndExpand;
            frame.VerticalOptions = LayoutOptions.FillAndExpand;

            stackLayout.Orientation = StackOrientation.Vertical;
            stackLayout.HorizontalOptions = LayoutOptions.FillAndExpand;
            stackLayout.VerticalOptions = LayoutOptions.FillAndExpand;
            stackLayout.Spacing = 0d;

            firstMessageLabel.FormattedText = (FormattedString)Translate(EncodedStrings.Decode("", 60700), firstMessageLabel, Label.FormattedTextProperty);
            firstMessageLabel.Margin = new Thickness(17d, 16d, 17d, 0d);
            firstMessageLabel.SetBinding(StyleProperty, CreateStyleBinding(EncodedStrings.Decode("", 61465)));
            firstMessageLabel.LineBreakMode = LineBreakMode.WordWrap;
            firstMessageLabel.VerticalTextAlignment = TextAlignment.End;
            firstMessageLabel.SetBinding(IsVisibleProperty, new Binding { Path = EncodedStrings.Decode("⧴⧎⧰⧒⧏⧘⧫⧔⧎⧔⧟⧑⧘", 10685) });
            stackLayout.Children.Add(firstMessageLabel);

            secondMessageLabel.FormattedText = (FormattedString)Translate(EncodedStrings.Decode("ɹɰɭɼɺɀɮɪɶɫɀɲɺɬɬɾɸɺɀɹɪɳɳ", 543), secondMessageLabel, Label.FormattedTextProperty);
            secondMessageLabel.Margin = new Thickness(17d, 16d, 17d, 0d);
            secondMessageLabel.SetBinding(StyleProperty, CreateStyleBinding(EncodedStrings.Decode("", 61465)));
            secondMessageLabel.LineBreakMode = LineBreakMode.WordWrap;
            secondMessageLabel.VerticalTextAlignment = TextAlignment.Center;
            secondMessageLabel.SetBinding(IsVisibleProperty, new Binding { Path = EncodedStrings.Decode("", 64354) });
            stackLayout.Children.Add(secondMessageLabel);

            var firstLinkTextBinding = new Binding();
            firstLinkTextBinding.Source = Translate(EncodedStrings.Decode("큋큉큔큃", 53286), firstLinkTextBinding, typeof(Binding).GetProperty(nameof(Binding.Source)));
            firstLinkTextBinding.Converter = (IValueConverter)FindResource(EncodedStrings.Decode("", 64295));
            firstLinkButton.SetBinding(Button.TextProperty, firstLinkTextBinding);
            firstLinkButton.SetBinding(StyleProperty, CreateStyleBinding(EncodedStrings.Decode("", 37706)));
            firstLinkButton.Padding = new Thickness(0d);
            firstLinkButton.SetBinding(IsVisibleProperty, new Binding { Path = EncodedStrings.Decode("⧴⧎⧰⧒⧏⧘⧫⧔⧎⧔⧟⧑⧘", 10685) });
            firstLinkButton.Margin = new Thickness(15d, 2.6, 15d, 3.52);
            firstLinkButton.HorizontalOptions = LayoutOptions.EndAndExpand;
            firstLinkButton.SetBinding(Button.CommandProperty, new Binding { Path = EncodedStrings.Decode("", 22460), Source = this });
            stackLayout.Children.Add(firstLinkButton);

            var secondLinkTextBinding = new Binding();
            secondLinkTextBinding.Source = Translate(EncodedStrings.Decode("뫈뫁뫗뫗", 47780), secondLinkTextBinding, typeof(Binding).GetProperty(nameof(Binding.Source)));
            secondLinkTextBinding.Converter = (IValueConverter)FindResource(EncodedStrings.Decode("", 64295));
            secondLinkButton.SetBinding(Button.TextProperty, secondLinkTextBinding);
            secondLinkButton.SetBinding(StyleProperty, CreateStyleBinding(EncodedStrings.Decode("", 37706)));
            secondLinkButton.Padding = new Thickness(0d);
            secondLinkButton.SetBinding(IsVisibleProperty, new Binding { Path = EncodedStrings.Decode("", 64354) });
            secondLinkButton.Margin = new Thickness(15d, 2.6, 15d, 3.52);
            secondLinkButton.HorizontalOptions = LayoutOptions.EndAndExpand;
            secondLinkButton.SetBinding(Button.CommandProperty, new Binding { Path = EncodedStrings.Decode("", 39497), Source = this });
            stackLayout.Children.Add(secondLinkButton);

            frame.Content = stackLayout;
            scrollGrid.Children.Add(frame);

            Grid.SetRow(submitButton, 3);
            Grid.SetColumn(submitButton, 0);
            Grid.SetColumnSpan(submitButton, 3);
            submitButton.SetBinding(Button.CommandProperty, new Binding { Path = EncodedStrings.Decode("", 45341) });
            submitButton.VerticalOptions = LayoutOptions.EndAndExpand;
            submitButton.Text = (string)Translate(EncodedStrings.Decode("", 39957), submitButton, Button.TextProperty);
            submitButton.SetBinding(StyleProperty, CreateStyleBinding(EncodedStrings.Decode("", 19277)));
            submitButton.Margin = new Thickness(16d, 78d, 16d, 60d);
            scrollGrid.Children.Add(submitButton);

            scrollView.Content = scrollGrid;
            contentGrid.Children.Add(scrollView);
            rootGrid.Children.Add(contentGrid);
            Content = rootGrid;
        }

        private Binding CreateStyleBinding(string converterParameter)
        {
            // The converter turns the bound value plus this parameter into a Style.
            return new Binding
            {
                Path = EncodedStrings.Decode("", 43920),
                Converter = (IValueConverter)FindResource(EncodedStrings.Decode("", 30471)),
                ConverterParameter = converterParameter
            };
        }

        private object FindResource(string key)
        {
            object value;
            // Page resources win over application resources. A key in neither gives null.
            if (Resources.TryGetValue(key, out value))
                return value;
            var application = Microsoft.Maui.Controls.Application.Current;
            if (application != null && application.Resources.TryGetValue(key, out value))
                return value;
            return null;
        }

        private object Translate(string key, object target, object targetProperty)
        {
            var translation = new TranslateExtension { Text = key };
            var serviceProvider = new XamlServiceProvider();
            // The target chain lists the element, then this page, so the extension can resolve its
            // property.
            serviceProvider.Add(typeof(IProvideValueTarget), new SimpleValueTargetProvider(new[] { target, this }, targetProperty, new[] { NameScope.GetNameScope(this) }, true));
            return ((IMarkupExtension)translation).ProvideValue(serviceProvider);
        }
    }
}
