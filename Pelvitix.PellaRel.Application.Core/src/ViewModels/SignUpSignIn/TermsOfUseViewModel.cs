using CommunityToolkit.Mvvm.Input;
using Pelvitix.PellaRel.Application.Core.Localization;
using Pelvitix.PellaRel.Application.Core.Services.Common;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Domain.Configuration.AppConfiguration;
using Pelvitix.PellaRel.Infrastructure.Common.Enums;
using Pelvitix.PellaRel.Infrastructure.Platform.PlatformServices;
using Pelvitix.PellaRel.Infrastructure.Utilities.DependencyService;
using Serilog;
using System.Diagnostics.CodeAnalysis;
using static Pelvitix.PellaRel.Domain.Configuration.AppConfiguration.AppConfiguration;


namespace Pelvitix.PellaRel.Application.Core.ViewModels.SignUpSignIn
{
    /// <summary>
    /// This class have implementation to bind the table data to Web view
    /// </summary>
    public class TermsOfUseViewModel : ViewModelBase
    {
        /// <summary>
        /// Path of the Terms Of Use file shown in the web view.
        /// </summary>
        private string webViewPath;

        static ILogger _logger => Log.Logger.ForContext(typeof(TermsOfUseViewModel));

        /// <summary>
        /// Timestamp when the page was loaded.
        /// </summary>
        private DateTime appearedTimestamp;

        /// <summary>
        /// Indicates if the page was loaded.
        /// </summary>
        private bool isPageLoaded;

        /// <summary>
        /// Specifies the agree button text.
        /// </summary>
        private string agreeButtonText;

        private double height = 0.0;
        private double width = 0.0;

        /// <summary>
        /// NavigateToprivacyCommand
        /// </summary>
        public IAsyncRelayCommand NavigateToPrivacyStatementCommand { get; private set; }

        /// <summary>
        /// The method Agree button text
        /// </summary>
        public string AgreeButtonText
        {
            get { return agreeButtonText; }
            set { agreeButtonText = value; }
        }

        /// <summary>
        /// Gets the URL of the Terms Of Use.
        /// </summary>
        public string TermsOfUseUrl
        {
            get { return this.webViewPath; }
            set { this.SetProperty(ref this.webViewPath, value); }
        }


        /// <summary>
        /// Gets If the Terms Of Use view is loaded.
        /// </summary>
        public bool IsPageLoaded
        {
            get { return this.isPageLoaded; }

            private set
            { this.SetProperty(ref this.isPageLoaded, value); }
        }


        /// <summary>
        /// Gets height
        /// </summary>
        public double Height
        {
            get { return height; }
            set { height = value; }
        }

        /// <summary>
        /// Gets width
        /// </summary>
        public double Width
        {
            get { return width; }
            set { width = value; }
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="TermsOfUseViewModel"/> class.
        /// </summary>
        [SuppressMessage("Major Bug", "S1186:Methods should not be empty", Justification = "Implemented empty method to avoid null check and show error alert.")]
        public TermsOfUseViewModel()
        {
            this.NavigateToPrivacyStatementCommand = new AsyncRelayCommand(async () =>
            {
                await v_PellaRelUser.UserAccountState.UpdateTermsOfServiceAgreedVersion(v_CrossPlatformService.GetAppVersionInfo());

                if (v_PellaRelUser.UserAccountState.AppUpdateMigrationStatus != DatabaseMigrationStatus.NotApplicable && v_PellaRelUser.UserAccountState.AppVersion == v_PellaRelUser.UserAccountState.PrivacyStatementAgreedVersion)
                {
                    // The privacy statement was already agreed for this version, so only the restore has to complete.
                    ViewModelLocator.Resolve<IPlatformStateEvents>().HandlePlatformEvents(PlatformEvents.OnRestoreInitializationCompleted);
                }
                else
                {
                    /// Navigating to PrivacyStatementViewModel.
                    await this.v_NavigationService.ReInitializeAsync<PrivacyStatementViewModel>(true);
                }
            });

            AgreeButtonText = TranslateExtensionForViewModel.Localize(PellaRelLanguageConstant.TERMS_OF_USE_I_AGREE).ToUpper();
            string uPath = string.Empty;
            var assetUtil = ViewModelLocator.Resolve<IDependencyService>().Get<IAssetFilePath>();
            if (assetUtil != null)
            {
                uPath = assetUtil.GetAssetFilePath();
            }
            TermsOfUseUrl = Path.Combine(uPath, GetFilePathFromAppCOnfiguration(PellaRelPathType.TermsAndCondition, false));
            RegisterMoveAppToBackgroundOnBackButton();
        }

        /// <summary>
        /// The method is called when [page appearing].
        /// </summary>
        public override void OnPageAppeared()
        {
            base.OnPageAppeared();
            appearedTimestamp = DateTime.UtcNow;

            if (v_PellaRelUser.HasUserLoggedIn())
            {
                AnalyticsUtility.StartPrisatix();
            }
        }


        /// <summary>
        /// Access the information about events after they are raised.
        /// </summary>
        /// <param name="events">event information</param>
        public override void HandlePlatformEvent(PlatformEvents events)
        {
            // to avoid load terms twice on ios device added this
            if (events == PlatformEvents.BackButtonPressedSignin &&
                v_CrossPlatformService.GetMobilePlatform() == Infrastructure.Common.Enums.MobilePlatform.iOS)
            {
                IsPageLoaded = DateTime.UtcNow.AddMilliseconds(5000) >= appearedTimestamp;
            }

            if (events != PlatformEvents.AndroidBackButton)
            {
                base.HandlePlatformEvent(events);
            }
        }

        /// <summary>
        /// Access the information about events after they are raised.
        /// </summary>
        /// <param name="events">event information</param>
        public override void HandlePlatformEvent(PlatformEvents events, int shifter)
        {
            DateTime referenceTime = default;
            if (events == PlatformEvents.VitalSignRedirection &&
            v_CrossPlatformService.GetMobilePlatform() == Infrastructure.Common.Enums.MobilePlatform.Android)
            {
                IsPageLoaded = referenceTime.AddMilliseconds(5000) >= appearedTimestamp;
            }

            if (events == PlatformEvents.AndroidBackButton)
            {
                base.HandlePlatformEvent(events);
            }
        }
    }
}
