/*
 * Holds the shared state of the App partial class and two of its lifecycle overrides. On resume,
 * only iOS re-initializes platform services through a dependency-resolved lifecycle object.
 * Creating a window checks a stored flag, restarts start-up when it is set, and always opens the
 * splash screen.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Pelvitix.PellaRel.Application.Core.Services.Navigation;
using Pelvitix.PellaRel.Domain.UserManagement.Model;
using Serilog;
using Pelvitix.PellaRel.Application.Core.Services.Preferences;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Application.Core.Services.Loading;
using Pelvitix.PellaRel.Application.Core.Services.PopUpService;
using Pelvitix.PellaRel.Domain.UserManagement;
using Pelvitix.PellaRel.Infrastructure.Utilities.CrossPlatformService;
using Pelvitix.PellaRel.Infrastructure.Platform.PlatformServices;
using Pelvitix.PellaRel.Infrastructure.Common.Enums;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;
using Newtonsoft.Json;


namespace Pelvitix.PellaRel.Application.Core
{
    public partial class App : Microsoft.Maui.Controls.Application
    {
        /// <summary>
        /// When this is not null, HandleNavigationStackRestore returns without restoring the saved
        /// screens.
        /// </summary>
        private List<PageData> navigationStack;
        private const string NAVIGATION_STACK = "navigation_stack";
        public static int ScreenHeight { get; set; }

        public static int ScreenWidth { get; set; }

        private static ILogger Logger => Log.Logger.ForContext(nameof(App), "App", false);

        public static bool IsFromBackgroundTask { get; set; }

        public bool IsNavigationInitialized { get; private set; }

        protected override void OnResume()
        {
            Logger.Information("OnResume: Application Resumed");
            base.OnResume();
            ICrossPlatformService crossPlatformService = ViewModelLocator.Resolve<ICrossPlatformService>();
            // On every platform other than iOS, resuming ends after the base call.
            if (crossPlatformService.GetMobilePlatform() != MobilePlatform.iOS)
            {
                return;
            }
            Logger.Debug("OnResume: Initialized platform Service");
            IPlatformLifecycle platformLifecycle = DependencyService.Get<IPlatformLifecycle>();
            // If no lifecycle implementation is registered, the null-conditional call skips
            // initialization.
            platformLifecycle?.InitializePlatformServices();

        }

        protected override Window CreateWindow(IActivationState activationState)
        {
            // The flag is cleared before anything else, so one setting leads to exactly one reset
            // and OnStart. Navigation is marked uninitialized before OnStart runs.
            if (Microsoft.Maui.Storage.Preferences.Get("isRelasePopupAppear", false))
            {
                Microsoft.Maui.Storage.Preferences.Set("isRelasePopupAppear", false);
                IsNavigationInitialized = false;
                OnStart();
            }
            return new Window(new Views.SignUpSignIn.SplashScreenView());
        }
    }
}
