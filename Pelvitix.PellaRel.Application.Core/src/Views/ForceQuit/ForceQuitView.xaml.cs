/*
 * Builds the page's whole interface in code: a header, then a scrolling column with a title, an
 * image, a bordered box of two message-and-link pairs, and a submit button. Text comes from
 * Translate, which runs the localization markup extension, and styles come from
 * CreateStyleBinding. Resources are found through FindResource, which looks in the page's own
 * dictionary first. Each message and its link button share a visibility path on the binding
 * context. The link commands bind to the page itself, while the submit command binds to the
 * binding context.
 */
using System;
using Pelvitix.PellaRel.Application.Core.Converters;
using Pelvitix.PellaRel.Application.Core.Localization;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Graphics;

namespace Pelvitix.PellaRel.Application.Core.Views.ForceQuit
{
    public partial class ForceQuitView : ContentPage
    {
        private const string PageBackgroundColorKey = "";
        private const string BorderFocusColorConverterKey = "";
        private const string FrameStyleKey = "";
        private const string StyleBorderColorKey = "";
        private const string FrameBorderColorKey = "";
        private const string HeaderStyleKey = "";
        private const string StyleConverterKey = "";
        private const string ButtonTextConverterKey = "";
        private const string StyleBindingPath = "";
        private const string TitleStyleParameter = "";
        private const string MessageStyleParameter = "";
        private const string LinkButtonStyleParameter = "";
        private const string SubmitButtonStyleParameter = "";
        private const string TitleTextKey = "";
        private const string FirstMessageTextKey = "";
        private const string SecondMessageTextKey = "ɹɰɭɼɺɀɮɪɶɫɀɲɺɬɬɾɸɺɀɹɪɳɳ";
        private const string FirstActionTextKey = "큋큉큔큃";
        private const string SecondActionTextKey = "뫈뫁뫗뫗";
        private const string SubmitTextKey = "";
        private const string FirstOptionVisiblePath = "⧴⧎⧰⧒⧏⧘⧫⧔⧎⧔⧟⧑⧘";
        private const string SecondOptionVisiblePath = "";
        private const string FirstActionCommandPath = "";
        private const string SecondActionCommandPath = "";
        private const string SubmitCommandPath = "";
        private const string ImageFileName = "";

        /// <summary>
        /// The page dictionary is assigned and filled before any FindResource call, so the frame
        /// style and converter stored here can be found later in this method.
        /// </summary>
        private void InitializeComponent()
        {
            ForceQuit = this;

            ResourceDictionary resources = new ResourceDictionary();
            Resources = resources;
            resources[BorderFocusColorConverterKey] = new BorderFocusColorConverter();

            Style frameStyle = new Style(typeof(Frame));
            frameStyle.Setters.Add(new Setter { Property = Microsoft.Maui.Controls.Frame.HasShadowProperty, Value = false });
            frameStyle.Setters.Add(new Setter { Property = Microsoft.Maui.Controls.Frame.CornerRadiusProperty, Value = 0f });
            frameStyle.Setters.Add(new Setter { Property = Microsoft.Maui.Controls.Frame.BorderColorProperty, Value = FindResource(StyleBorderColorKey) as Color });
            resources[FrameStyleKey] = frameStyle;

            FlowDirection = Device.FlowDirection;
            Microsoft.Maui.Controls.PlatformConfiguration.iOSSpecific.Page.SetUseSafeArea(this, true);
            NavigationPage.SetHasBackButton(this, false);
            NavigationPage.SetHasNavigationBar(this, false);
            BackgroundColor = FindResource(PageBackgroundColorKey) as Color;

            RootGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };

            Grid pageGrid = new Grid
            {
                RowSpacing = 0,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            pageGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            pageGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

            Grid headerGrid = new Grid
            {
                Style = FindResource(HeaderStyleKey) as Style
            };
            Grid.SetRow(headerGrid, 0);
            pageGrid.Children.Add(headerGrid);

            ScrollView scrollView = new ScrollView
            {
                Margin = new Thickness(0, 0, 0, 0)
            };
            Grid.SetRow(scrollView, 1);

            Grid contentGrid = new Grid
            {
                RowSpacing = 0
            };
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            contentGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            contentGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            contentGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            Label titleLabel = new Label
            {
                Margin = new Thickness(16, 48, 16, 10),
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetRow(titleLabel, 0);
            Grid.SetColumn(titleLabel, 0);
            Grid.SetColumnSpan(titleLabel, 3);
            titleLabel.Text = (string)Translate(TitleTextKey, titleLabel, Label.TextProperty);
            titleLabel.SetBinding(VisualElement.StyleProperty, CreateStyleBinding(TitleStyleParameter));
            contentGrid.Children.Add(titleLabel);

            Image image = new Image
            {
                Source = ImageSource.FromFile(ImageFileName),
                HorizontalOptions = LayoutOptions.Center,
                Aspect = Aspect.AspectFit
            };
            Grid.SetRow(image, 1);
            Grid.SetColumnSpan(image, 3);
            contentGrid.Children.Add(image);

            Frame frame = new Frame
            {
                Margin = new Thickness(32, 40, 31, 0),
                Style = FindResource(FrameStyleKey) as Style,
                HasShadow = false,
                Padding = new Thickness(0),
                BorderColor = FindResource(FrameBorderColorKey) as Color,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetRow(frame, 2);
            Grid.SetColumn(frame, 0);
            Grid.SetColumnSpan(frame, 3);

            StackLayout stackLayout = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0
            };

            Label firstMessageLabel = new Label
            {
                Margin = new Thickness(17, 16, 17, 0),
                LineBreakMode = LineBreakMode.WordWrap,
                VerticalTextAlignment = TextAlignment.Start
            };
            firstMessageLabel.FormattedText = (FormattedString)Translate(FirstMessageTextKey, firstMessageLabel, Label.FormattedTextProperty);
            firstMessageLabel.SetBinding(VisualElement.StyleProperty, CreateStyleBinding(MessageStyleParameter));
            firstMessageLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding(FirstOptionVisiblePath));
            stackLayout.Children.Add(firstMessageLabel);

            Label secondMessageLabel = new Label
            {
                Margin = new Thickness(17, 16, 17, 0),
                LineBreakMode = LineBreakMode.WordWrap,
                VerticalTextAlignment = TextAlignment.Start
            };
            secondMessageLabel.FormattedText = (FormattedString)Translate(SecondMessageTextKey, secondMessageLabel, Label.FormattedTextProperty);
            secondMessageLabel.SetBinding(VisualElement.StyleProperty, CreateStyleBinding(MessageStyleParameter));
            secondMessageLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding { Path = SecondOptionVisiblePath });
            stackLayout.Children.Add(secondMessageLabel);

            Button firstActionButton = new Button
            {
                Padding = new Thickness(0),
                Margin = new Thickness(15, 2.6, 15, 3.52),
                HorizontalOptions = LayoutOptions.EndAndExpand
            };
            firstActionButton.SetBinding(Button.TextProperty, CreateTextBinding(FirstActionTextKey));
            firstActionButton.SetBinding(VisualElement.StyleProperty, CreateStyleBinding(LinkButtonStyleParameter));
            firstActionButton.SetBinding(VisualElement.IsVisibleProperty, new Binding(FirstOptionVisiblePath));
            firstActionButton.SetBinding(Button.CommandProperty, new Binding { Path = FirstActionCommandPath, Source = this });
            stackLayout.Children.Add(firstActionButton);

            Button secondActionButton = new Button
            {
                Padding = new Thickness(0),
                Margin = new Thickness(15, 2.6, 15, 3.52),
                HorizontalOptions = LayoutOptions.EndAndExpand
            };
            secondActionButton.SetBinding(Button.TextProperty, CreateTextBinding(SecondActionTextKey));
            secondActionButton.SetBinding(VisualElement.StyleProperty, CreateStyleBinding(LinkButtonStyleParameter));
            secondActionButton.SetBinding(VisualElement.IsVisibleProperty, new Binding { Path = SecondOptionVisiblePath });
            secondActionButton.SetBinding(Button.CommandProperty, new Binding { Path = SecondActionCommandPath, Source = this });
            stackLayout.Children.Add(secondActionButton);

            frame.Content = stackLayout;
            contentGrid.Children.Add(frame);

            btnSubmit = new Button
            {
                VerticalOptions = LayoutOptions.EndAndExpand,
                Margin = new Thickness(16, 78, 16, 60)
            };
            Grid.SetRow(btnSubmit, 3);
            Grid.SetColumn(btnSubmit, 0);
            Grid.SetColumnSpan(btnSubmit, 3);
            btnSubmit.SetBinding(Button.CommandProperty, new Binding { Path = SubmitCommandPath });
            btnSubmit.Text = (string)Translate(SubmitTextKey, btnSubmit, Button.TextProperty);
            btnSubmit.SetBinding(VisualElement.StyleProperty, CreateStyleBinding(SubmitButtonStyleParameter));
            contentGrid.Children.Add(btnSubmit);

            scrollView.Content = contentGrid;
            pageGrid.Children.Add(scrollView);
            RootGrid.Children.Add(pageGrid);

            Content = RootGrid;
        }

        /// <summary>
        /// The converter is looked up at call time; if no resource matches, FindResource returns
        /// null and the binding is created without a converter.
        /// </summary>
        private Binding CreateStyleBinding(string converterParameter)
        {
            return new Binding
            {
                Path = StyleBindingPath,
                Converter = FindResource(StyleConverterKey) as IValueConverter,
                ConverterParameter = converterParameter
            };
        }

        /// <summary>
        /// The path "." binds to the translated value itself, which is passed through the
        /// button-text converter.
        /// </summary>
        private Binding CreateTextBinding(string textKey)
        {
            return new Binding(
                ".",
                converter: FindResource(ButtonTextConverterKey) as IValueConverter,
                source: Translate(textKey, null, null));
        }

        /// <summary>
        /// The target object and property are handed to the extension through ValueTargetProvider;
        /// CreateTextBinding passes nulls because there is no target yet.
        /// </summary>
        private object Translate(string textKey, object targetObject, object targetProperty)
        {
            TranslateExtension translateExtension = new TranslateExtension { Text = textKey };
            return ((IMarkupExtension)translateExtension).ProvideValue(new ValueTargetProvider(targetObject, targetProperty));
        }

        /// <summary>
        /// Page resources take precedence over application resources with the same key.
        /// </summary>
        private object FindResource(string key)
        {
            if (Resources.TryGetValue(key, out object value))
            {
                return value;
            }

            // When there is no current application, the null-conditional yields null, the
            // comparison with true fails, and null is returned.
            return Microsoft.Maui.Controls.Application.Current?.Resources.TryGetValue(key, out value) == true ? value : null;
        }

        /// <summary>
        /// This minimal service provider answers only requests for IProvideValueTarget, returning
        /// itself.
        /// </summary>
        private sealed class ValueTargetProvider : IServiceProvider, IProvideValueTarget
        {
            public ValueTargetProvider(object targetObject, object targetProperty)
            {
                TargetObject = targetObject;
                TargetProperty = targetProperty;
            }

            public object TargetObject { get; }

            public object TargetProperty { get; }

            public object GetService(Type serviceType)
            {
                return serviceType == typeof(IProvideValueTarget) ? this : null;
            }
        }
    }
}
