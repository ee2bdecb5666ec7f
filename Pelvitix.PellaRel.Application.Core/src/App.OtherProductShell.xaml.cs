using System;
using System.Reflection;
using System.Threading.Tasks;
using Pelvitix.PellaRel.Domain.DataProvider.ConfigurationDataProvider;
using Pelvitix.PellaRel.Domain.PatientEngagement.GppSyncContext;
using Pelvitix.PellaRel.Domain.PatientEngagement.MyVitalsContext;
using Pelvitix.PellaRel.Domain.UserManagement.Common;
using Pelvitix.PellaRel.Domain.UserManagement.DashboardHomeProvider;
using Pelvitix.PellaRel.Domain.UserManagement.LoginAuthorization;
using Pelvitix.PellaRel.Domain.UserManagement.Registration;
using Pelvitix.PellaRel.Infrastructure.Constants;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Networking;
using CommonConstants = Pelvitix.PellaRel.Domain.Common.Constants;

namespace Pelvitix.PellaRel.Application.Core
{
    /// <summary>
    /// StoryId: US458150, US_FL-212, AC1,AC2,AC3, US_FL-898, AC1, AC2, AC3
    /// Represents the application window and settings.
    /// </summary>
    public partial class App
    {
        /// <summary>
        /// main application window closes when DashBoard is closed or logout happens in Data Entry Module.
        /// </summary>
        private readonly Window applicationWindow;

        public App(IOnboardingService onboardingService, ISyncDataHandler myVitalsSyncHandler)
        {
            // Runs first so the resources declared in App.xaml are loaded before the shell, which
            // may look them up, is created.
            this.InitializeComponent();
            // The window is built once here and kept, so every CreateWindow call hands back this
            // same instance instead of creating a new one.
            this.applicationWindow = new NavigationWindow(new AppShell());
        }

        #region Protected Methods

        /// <summary>
        /// Copies list of Shell resources to local store for synchronization
        /// </summary>
        /// <param name="cachingProvider">Provider to return the collection of files in folder to sync</param>
        /// <param name="networkService">Network service to identify network status</param>
        /// <returns>The task object representing the asynchronous operation.</returns>
        private async Task CopySyncFilesToLocalStore(ICachingProvider cachingProvider, INetworkService networkService)
        {
            // Reachability is checked before the sync list is requested, and the same network
            // service is then given to the provider.
            await networkService.CheckNetworkReachability(AppResources.NetworkConnectionText);
            DataTransferringResult result = await cachingProvider.GetSyncDataListFromProvider(networkService);
        }

        /// <summary>
        /// Check user & De account Exists
        /// </summary>
        /// <returns>The boolean Value</returns>
        public bool OnboardingAvailable()
        {
            bool returnValue = false;

            returnValue = false;

            return returnValue;
        }

        /// <summary>
        /// Copies list of Shell resources to local store for synchronization
        /// </summary>
        /// <returns>The task object representing the asynchronous operation.</returns>
        private async Task CopySyncFilesToLocalStore()
        {
            // ConfigureAwait(false) may let any code after this await resume off the UI thread, so
            // it must not touch UI elements.
            await myVitalsSyncHandler.CopyOrgCollectionToWorkingFolder(true).ConfigureAwait(false);
        }

        /// <summary>
        /// Override Method for Create Window
        /// </summary>
        /// <param name="activationState">Activation State</param>
        /// <returns>Window</returns>
        protected override Window CreateWindow(IActivationState activationState)
        {
            // Returns the window made in the constructor, so repeated requests for a window all
            // get that single instance.
            return this.applicationWindow;
        }

        /// <summary>
        /// Override this method to append logic that should happen when the app is sleeping.
        /// </summary>
        protected override void OnSleep()
        {
            
        }

        /// <summary>
        /// Override this method to append logic to restore app state when it comes back from
        /// the sleep state.
        /// </summary>
        protected override void OnResume()
        {
            
        }

        #endregion
    }
}
