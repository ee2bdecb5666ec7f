/*
 * Backs the privacy statement screen: it builds the path to a local statement file, picks one of
 * two display modes from a boolean passed in at navigation, and handles the agree action. Agreeing
 * stores the app version as the agreed statement version. A logged-in user then gets a
 * feature-configuration refresh and a gateway message request; anyone else is sent back to the
 * sign-up/sign-in screen. InitializeAsync must receive a bool. The time the page appears is
 * recorded so that Android page-loading failures can set IsPageLoaded. Android back-button events
 * are never forwarded to the base class.
 */
using CommunityToolkit.Mvvm.Input;
using Pelvitix.PellaRel.Application.Core.Localization;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Domain.Configuration.FeatureConfiguration;
using Pelvitix.PellaRel.Domain.NotificationProvider.Messenger.Interfaces;
using Pelvitix.PellaRel.Domain.UserManagement;
using Pelvitix.PellaRel.Infrastructure.Common.Enums;
using Pelvitix.PellaRel.Infrastructure.Platform.PlatformServices;
using Pelvitix.PellaRel.Infrastructure.Utilities.CrossPlatformService;
using Pelvitix.PellaRel.Infrastructure.Utilities.DependencyService;
using Serilog;
using static Pelvitix.PellaRel.Domain.Configuration.AppConfiguration.AppConfiguration;

namespace Pelvitix.PellaRel.Application.Core.ViewModels.SignUpSignIn
{
    /// <summary>
    /// Privacy Statement view model
    /// </summary>
    public class PrivacyStatementViewModel : ViewModelBase
    {
        #region Private Fields

        private string? _privacyStatementUrl;
        private bool _loadBoardingPrivacyStatement;
        private bool _loadAboutPrivacyStatement;
        private bool _isOnboardingFlow;
        /// <summary>
        /// Holds its default value until OnPageAppeared first runs; HandlePlatformEvent compares
        /// against it.
        /// </summary>
        private DateTime lastPrivayPolicyLoadingTime;
        private string _agreeButtonText;
        private bool _isPageLoaded;
        private IAsyncRelayCommand _navigateToNextScreenCommand;
        private string _titleText;
        #endregion Private Fields

        /// <summary>
        /// Initializes PrivacyStatementViewModel
        /// </summary>
        public PrivacyStatementViewModel()
        {
            // ToUpper uses the current culture, so the button text follows the device locale's
            // casing rules.
            AgreeButtonText = TranslateExtensionForViewModel.Localize(TranslationConstants.AgreeButtonText).ToUpper();
            TitleText = TranslateExtensionForViewModel.Localize(TranslationConstants.PrivacyStatementNavBarTitle);
            NavigateToNextScreenCommand = new AsyncRelayCommand(NavigateToNextScreenCommandMethod);
            string assetPath = string.Empty;
            // If the asset service does not resolve, assetPath stays empty and Path.Combine
            // returns the configured relative path on its own.
            var assetProviderService = ViewModelLocator.Resolve<IDependencyService>().Get<IAssetFilePath>();
            if (assetProviderService != null)
            {
                assetPath = assetProviderService.GetAssetFilePath();
            }
            PrivacyStatementUrl = Path.Combine(assetPath, GetFilePathFromAppCOnfiguration(Domain.Configuration.AppConfiguration.PellaRelPathType.INDIA_PRIVACY_POLICY, false));
        }

        /// <summary>
        /// AgreeButtonText
        /// </summary>
        public string AgreeButtonText
        {
            get => _agreeButtonText;
            set => _agreeButtonText = value;
        }

        /// <summary>
        /// Gets or sets IsPageLoaded
        /// </summary>
        public bool IsPageLoaded
        {
            get => _isPageLoaded;
            private set => SetProperty(ref _isPageLoaded, value);
        }

        /// <summary>
        /// privacy statement Url
        /// </summary>
        public string? PrivacyStatementUrl
        {
            get => _privacyStatementUrl;
            set => SetProperty(ref _privacyStatementUrl, value);
        }

        /// <summary>
        /// Gets or sets LoadBoardingPrivacyStatement flag
        /// </summary>
        public bool LoadBoardingPrivacyStatement
        {
            get => _loadBoardingPrivacyStatement;
            set => SetProperty(ref _loadBoardingPrivacyStatement, value);
        }

        /// <summary>
        /// Gets or sets LoadAboutPrivacyStatement flag
        /// </summary>
        public bool LoadAboutPrivacyStatement
        {
            get => _loadAboutPrivacyStatement;
            set => SetProperty(ref _loadAboutPrivacyStatement, value);
        }

        /// <summary>
        /// Gets or sets NavigateToNextScreenCommand
        /// </summary>
        public IAsyncRelayCommand NavigateToNextScreenCommand
        {
            get => _navigateToNextScreenCommand;
            private set => _navigateToNextScreenCommand = value;
        }

        /// <summary>
        /// TitleText
        /// </summary>
        public string TitleText
        {
            get => _titleText;
            set => _titleText = value;
        }

        #region method

        private async Task NavigateToNextScreenCommandMethod()
        {
            // This has to be set because we are agreeing to Privacy Policy. Store the version to be used in case the Privacy Satement has been updated.
            await v_PellaRelUser.UserAccountState.UpdatePrivacyStatementAgreedVersion(v_CrossPlatformService.GetAppVersionInfo());
            if (v_PellaRelUser.HasUserLoggedIn())
            {
                var featureConfigurationService = v_FeatureConfigurationService;
                // The timestamp is cleared before the synchronization call that follows it, so the
                // sync starts from a reset state.
                featureConfigurationService.ResetLastUpdatedTime();
                await featureConfigurationService.SynchronizeFeatureConfigurationAsync();

                // The messenger lookup is null-conditional and is skipped if unresolved, but the
                // platform-events lookup below is not guarded.
                ViewModelLocator.Resolve<IAppMessenger>()?.ResetLastDownloadTime();
                ViewModelLocator.Resolve<IPlatformStateEvents>().HandlePlatformEvents(PlatformEvents.OnGetMessageFromGateway);
            }
            else
            {
                // Users who are not logged in are sent to the sign-up/sign-in screen, which
                // replaces the current navigation state, with no navigation data.
                await v_NavigationService.ReInitializeAsync<SignUpSignInViewModel>(null);
            }
        }

        /// <summary>
        /// Sets the LoadPrivacyStatement based on navigation data
        /// </summary>
        private void SetLoadPrivacyStatementBasedOnNavigationData()
        {
            // The two flags are always set as opposites, so the view shows exactly one of the two
            // statement layouts.
            if (_isOnboardingFlow)
            {
                LoadBoardingPrivacyStatement = true;
                LoadAboutPrivacyStatement = false;
                // The back-button handling is registered only in the onboarding flow; the about
                // flow keeps normal navigation.
                RegisterMoveAppToBackgroundOnBackButton();
            }
            else
            {
                LoadAboutPrivacyStatement = true;
                LoadBoardingPrivacyStatement = false;
            }
        }

        /// <summary>
        /// OnInitialize
        /// </summary>
        /// <param name="navigationData">navigationData</param>

        public override Task InitializeAsync(object? navigationData)
        {
            // The cast throws if navigationData is null or not a boolean, so callers must pass
            // true for onboarding or false for the about screen.
            _isOnboardingFlow = (bool)navigationData!;
            SetLoadPrivacyStatementBasedOnNavigationData();

            return base.InitializeAsync(navigationData);
        }
        /// <summary>
        /// Method to set the view appeared time
        /// </summary>
        public override void OnPageAppeared()
        {
            base.OnPageAppeared();
            lastPrivayPolicyLoadingTime = DateTime.UtcNow;
        }

        /// <summary>
        /// Handle the platfor event
        /// </summary>
        /// <param name="events">platform event</param>
        public override void HandlePlatformEvent(PlatformEvents events)
        {
            if (events == PlatformEvents.OnPageLoadingFailed)
            {
                if (v_CrossPlatformService.GetMobilePlatform() == MobilePlatform.Android)
                {
                    var lastPageFinishedLoadingTime = DateTime.UtcNow;
                    // This compares the failure time plus five seconds with the appear time.
                    // Example: the page appears at t=0s and fails at t=2s, giving 7s >= 0s, so
                    // IsPageLoaded becomes true.
                    IsPageLoaded = lastPageFinishedLoadingTime.AddMilliseconds(5000) >= lastPrivayPolicyLoadingTime;
                }
            }

            // Android back presses stop here and are not passed to the base handler, so they do
            // nothing on this screen beyond any registration made in onboarding.
            if (events != PlatformEvents.AndroidBackButton)
            {
                base.HandlePlatformEvent(events);
            }
        }

        #endregion method
    }
}
