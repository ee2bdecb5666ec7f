/*
 * Each size allocation outside Android asks the bound onboarding view model to run
 * TransirOnboarding, so it can run more than once per page.
 */
using ApplicationMauiApp = Microsoft.Maui.Controls.Application;

namespace Pelvitix.PellaRel.Application.Core.Views.Tabs
{
    using Pelvitix.PellaRel.Application.Core.ViewModels.Tabs;
    using Pelvitix.PellaRel.Domain.UserManagement.ViewModels;
    using Pelvitix.PellaRel.Infrastructure.Utilities.DependencyService;
    using Microsoft.Maui.Controls;
    using Microsoft.Maui.Devices;

    public partial class MainTabbedPageOnboardingView : ContentPage
    {
        protected override void OnSizeAllocated(double width, double height)
        {
            // The base layout handling runs first on every platform.
            base.OnSizeAllocated(width, height);

            if (DeviceInfo.Platform != DevicePlatform.Android)
            {
                // A null binding context or one of another type skips the call.
                if (BindingContext is MainTabbedPageOnboardingViewModel mainOnboardingView)
                {
                    mainOnboardingView.TransirOnboarding();
                }
            }
        }
    }
}
