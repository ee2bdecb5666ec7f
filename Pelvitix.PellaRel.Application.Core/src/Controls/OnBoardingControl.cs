using Pelvitix.PellaRel.Application.Core.Services.OnBoardingGuide;

namespace Pelvitix.PellaRel.Application.Core.Controls;

/// <summary>
/// The onboarding overlay: it dims the screen and leaves the highlighted area of the current
/// onboarding step clear. A tap on it goes on to the next step.
/// </summary>
public class OnBoardingControl : ContentView
{
    public static readonly BindableProperty OnBoardingConfigProperty = BindableProperty.Create(nameof(OnBoardingConfig), typeof(OnBoardingViewConfiguration), typeof(OnBoardingControl), null, propertyChanged: (bindable, _, _) => ((OnBoardingControl)bindable).ShowHighlight());

    private readonly AbsoluteLayout _overlay = new AbsoluteLayout();

    public OnBoardingControl()
    {
        Content = _overlay;

        // A tap on the guide goes on to the next step of the page's walkthrough.
        var next = new TapGestureRecognizer();
        next.SetBinding(TapGestureRecognizer.CommandProperty, nameof(ViewModels.Common.ViewModelBase.OnBoardingGotItCommand));
        GestureRecognizers.Add(next);
    }

    public OnBoardingViewConfiguration OnBoardingConfig
    {
        get => (OnBoardingViewConfiguration)GetValue(OnBoardingConfigProperty);
        set => SetValue(OnBoardingConfigProperty, value);
    }

    private void ShowHighlight()
    {
        _overlay.Children.Clear();
        if (OnBoardingConfig != null)
        {
            var highlight = new Border { ClassId = "OnBoardingHighlight", Stroke = Colors.White, StrokeThickness = 2 };
            AbsoluteLayout.SetLayoutBounds(highlight, OnBoardingConfig.HighlightedViewBound);
            _overlay.Children.Add(highlight);
        }
    }
}
