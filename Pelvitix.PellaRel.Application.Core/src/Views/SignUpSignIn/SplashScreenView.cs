namespace Pelvitix.PellaRel.Application.Core.Views.SignUpSignIn;

/// <summary>
/// The splash screen: the app's logo while the app starts.
/// </summary>
public class SplashScreenView : ContentPage
{
    public SplashScreenView()
    {
        NavigationPage.SetHasNavigationBar(this, false);
        Content = new Grid
        {
            Children =
            {
                new Image { Source = "splash_logo.png", AutomationId = "SplashLogo", HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center },
            },
        };
    }
}
