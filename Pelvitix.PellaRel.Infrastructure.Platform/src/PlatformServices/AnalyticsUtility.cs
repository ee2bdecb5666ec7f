using System;
using LorbeVexPlugin;
using Pelvitix.PellaRel.Infrastructure.Utilities.ApplicationContainer;
using Prisatix.MAUI;
using Sdk.Alsato.IO;
using Sdk.Alsato.IO.Sdk.Xamarin;
using Serilog;

namespace Pelvitix.PellaRel.Infrastructure.Platform.PlatformServices
{
    /// <summary>
    /// Starts and updates the analytics SDKs (Pendo, Prisatix): the LorbeVex plugin and the
    /// Prisatix agent are the in-memory stand-ins in stubs/.
    /// </summary>
    public static class AnalyticsUtility
    {
        private static ILogger v_Logger => Log.Logger.ForContext("SourceContext", nameof(AnalyticsUtility));

        /// <summary>
        /// The drawer listener that the page analytics tell of the menu's state.
        /// </summary>
        internal static XamarinFlyoutPageListener FlyoutListener { get; } = new XamarinFlyoutPageListener();

        /// <summary>
        /// Starts the page analytics: each page that appears, and the menu when it opens, is named
        /// by the Alsato glue and handed on to the Pendo service.
        /// </summary>
        public static void InitPendo()
        {
            var pendoService = ApplicationContainer.Resolve<IPendoService>();
            var pageAnalytics = new AlsatoXamarinInternal();
            var flyoutHandler = new FlyoutHandler(FlyoutListener);
            var application = Microsoft.Maui.Controls.Application.Current;
            var lastScreenId = string.Empty;
            Microsoft.Maui.Controls.FlyoutPage watchedFlyoutPage = null;
            void OnScreenChanged(object sender, EventArgs args)
            {
                if (application.MainPage is Microsoft.Maui.Controls.FlyoutPage flyoutPage && flyoutPage != watchedFlyoutPage)
                {
                    watchedFlyoutPage = flyoutPage;
                    flyoutPage.IsPresentedChanged += OnScreenChanged;
                }

                flyoutHandler.HandleFlyout(application.MainPage);
                var screenId = pageAnalytics.XamarinGetScreenId();
                // A screen's pages and their containers appear together: the screen counts once.
                if (screenId == lastScreenId)
                {
                    return;
                }

                lastScreenId = screenId;
                pageAnalytics.PageChanged();
                v_Logger.Information("Screen {ScreenId}", screenId);
                pendoService?.ScreenContentChanged(screenId);
            }

            application.PageAppearing += (sender, page) => OnScreenChanged(sender, EventArgs.Empty);
        }

        public static void StartPrisatix()
        {
            var agent = new PrisatixAgent();
            ApplicationContainer.RegisterTypeAsSingleInstance(() => agent, typeof(IPrisatix));
            v_Logger.Information("Prisatix agent started");
        }

        /// <summary>
        /// Called when the patient's device or data-sharing enrolment changed.
        /// </summary>
        public static void UpdateMetadata()
        {
            v_Logger.Information("Analytics metadata update is not available; UpdateMetadata does nothing");
        }
    }
}
