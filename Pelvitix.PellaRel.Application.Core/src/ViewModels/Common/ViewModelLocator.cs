/*
 * Builds the app's dependency container at startup, then warms up its database-backed services.
 * RegisterViewModelsAndServices fills ApplicationContainer with factory lambdas. Page view models
 * go through RegisterType and most services through RegisterTypeAsSingleInstance. Many factories
 * resolve other services inside the lambda, so those lookups happen when the factory runs, not
 * when it is registered. ResolveServices then starts the symptom, vitals and questionnaire data
 * services on a background task and reports the outcome through IsDBServicesInitialized and an
 * optional TaskCompletionSource. Resolve<T> passes straight through to the container for callers
 * that only hold this class.
 */
using Pelvitix.PellaRel.Application.Core.Services.ApplicationService;
using Pelvitix.PellaRel.Application.Core.Services.BroadNotificationHelperService;
using Pelvitix.PellaRel.Application.Core.Services.ConnectionStatusService;
using Pelvitix.PellaRel.Application.Core.Services.Loading.Interfaces;
using Pelvitix.PellaRel.Application.Core.Services.Loading;
using Pelvitix.PellaRel.Application.Core.Services.Navigation;
using Pelvitix.PellaRel.Application.Core.Services.OnBoardingGuide;
using Pelvitix.PellaRel.Application.Core.Services.PopUpService;
using Pelvitix.PellaRel.Application.Core.Services.Preferences;
using Pelvitix.PellaRel.Application.Core.Services.PushNotificationRegistration;
using Pelvitix.PellaRel.Application.Core.ViewModels.About;
using Pelvitix.PellaRel.Application.Core.ViewModels.Education;
using Pelvitix.PellaRel.Application.Core.ViewModels.MyPaceMaker;
using Pelvitix.PellaRel.Application.Core.ViewModels.MyProfile;
using Pelvitix.PellaRel.Application.Core.ViewModels.MyVitals;
using Pelvitix.PellaRel.Application.Core.ViewModels.Notifications;
using Pelvitix.PellaRel.Application.Core.ViewModels.PageSheet.AccountDeletion;
using Pelvitix.PellaRel.Application.Core.ViewModels.PageSheet.Help;
using Pelvitix.PellaRel.Application.Core.ViewModels.PageSheet.Transmission;
using Pelvitix.PellaRel.Application.Core.ViewModels.PatientDataSharing;
using Pelvitix.PellaRel.Application.Core.ViewModels.Help;
using Pelvitix.PellaRel.Application.Core.ViewModels.ForceQuit;
using Pelvitix.PellaRel.Application.Core.ViewModels.Home;
using Pelvitix.PellaRel.Application.Core.ViewModels.Messages;
using Pelvitix.PellaRel.Application.Core.ViewModels.PhysicalActivity;
using Pelvitix.PellaRel.Application.Core.ViewModels.SignUpSignIn;
using Pelvitix.PellaRel.Application.Core.ViewModels.Settings;
using Pelvitix.PellaRel.Application.Core.ViewModels.SymptomJournal;
using Pelvitix.PellaRel.Application.Core.ViewModels.SymptomMarking;
using Pelvitix.PellaRel.Application.Core.ViewModels.Tabs;
using Pelvitix.PellaRel.Application.Core.ViewModels.TellMeMorePage;
using Pelvitix.PellaRel.Domain.OnboardingProvider.OnboardingProvider;
using Pelvitix.PellaRel.Domain.ClinicProvider.TormeVia;
using Pelvitix.PellaRel.Domain.DataProvider.ConfigurationDataProvider;
using Pelvitix.PellaRel.Domain.DeviceMonitoring.Galaxy;
using Pelvitix.PellaRel.Domain.DeviceMonitoring.Galaxy.GalaxyDeviceBase;
using Pelvitix.PellaRel.Domain.DeviceMonitoring.Galaxy.Interfaces;
using Pelvitix.PellaRel.Domain.DeviceMonitoring.Galaxy.PromiscuousScan;
using Pelvitix.PellaRel.Domain.EducationProvider.Education;
using Pelvitix.PellaRel.Domain.EducationProvider.Education.Interfaces;
using Pelvitix.PellaRel.Domain.MLifeInboxProvider.MLifeInbox;
using Pelvitix.PellaRel.Domain.MLifeInboxProvider.MLifeInbox.Interfaces;
using Pelvitix.PellaRel.Domain.NotificationProvider.Messenger;
using Pelvitix.PellaRel.Domain.NotificationProvider.Messenger.Interfaces;
using Pelvitix.PellaRel.Domain.Configuration.FeatureConfiguration;
using Pelvitix.PellaRel.Domain.PatientDeviceInteraction.SymptomMarkingContext.Common;
using Pelvitix.PellaRel.Domain.PatientDeviceInteraction.SymptomMarkingContext.Services;
using Pelvitix.PellaRel.Domain.PatientEngagement.MyVitalsContext.Services;
using Pelvitix.PellaRel.Domain.PatientEngagement.PatientDataSharing.Services;
using Pelvitix.PellaRel.Domain.PatientEngagement.SymptomJournalContext.Services;
using Pelvitix.PellaRel.Domain.PatientMessageProvider.PatientMessaging;
using Pelvitix.PellaRel.Domain.PatientMessageProvider.PatientMessaging.Interfaces;
using Pelvitix.PellaRel.Domain.TransmissionHistoryProvider.TransmissionHistory;
using Pelvitix.PellaRel.Domain.TransmissionHistoryProvider.TransmissionHistory.Interfaces;
using Pelvitix.PellaRel.Domain.UserManagement;
using Pelvitix.PellaRel.Infrastructure.Network;
using Pelvitix.PellaRel.Infrastructure.Platform.AnalyticsService.Services;
using Pelvitix.PellaRel.Infrastructure.Platform.PlatformServices;
using Pelvitix.PellaRel.Infrastructure.Repository;
using Pelvitix.PellaRel.Infrastructure.Utilities.ApplicationContainer;
using Pelvitix.PellaRel.Infrastructure.Utilities.CrossPlatformService;
using Pelvitix.PellaRel.Infrastructure.Utilities.CSharp;
using Pelvitix.PellaRel.Infrastructure.Utilities.DependencyService;
using Pelvitix.Infrastructure.Utilities.Logging.DeviceGatewaySink.DatabaseSink;
using Serilog;
using JWTDecoder;
using JWTDecoder.Interfaces;
using LorbeVexPlugin;
using PerformanceDataTracker;
using Pelvitix.PellaRel.Domain.ClinicProvider.CareLink;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Pelvitix.PellaRel.Application.Core.ViewModels.Common
{
    /// <summary>
    /// Represents the static class for view models registration
    /// </summary>
    public static partial class ViewModelLocator
    {
        /// <summary>
        /// Because the property is expression-bodied, every use builds a new contextual logger from
        /// Log.Logger. Logging here therefore follows whichever global Serilog logger is configured
        /// at the moment of the call, not when the type loads. Entries are tagged with the given
        /// SourceContext value, and false leaves that value undestructured.
        /// </summary>
        private static ILogger Logger => Log.Logger.ForContext("SourceContext", "ApplicationLogger", false);

        /// <summary>
        /// Backing field for IsDBServicesInitialized. It starts false and only ResolveServices
        /// writes it: true after every data service has started, false when any step throws.
        /// </summary>
        private static bool _isDBServicesInitialized;
        /// <summary>
        /// Whether the DataService are initialized
        /// </summary>
        public static bool IsDBServicesInitialized
        {
            get { return _isDBServicesInitialized; }
            // The private setter leaves ResolveServices as the only writer; other code can read
            // the flag but not reset it.
            private set { _isDBServicesInitialized = value; }
        }

        /// <summary>
        /// Method to register ViewModels and services
        /// </summary>
        public static void RegisterViewModelsAndServices()
        {
            // Registers view models, then services, then the remaining types. Factories that
            // resolve a service, such as the message view models, only run when the view model is
            // created. So it does not matter that their services are registered afterwards, as
            // long as nothing resolves a view model before RegisterServices has finished.
            RegisterViewModels();
            // RegisterServices checks for an existing IPlatformStateService at registration time.
            // Any platform-specific registration must be made before this call to be kept.
            RegisterServices();
            RegisterOtherTypes();
        }

        /// <summary>
        /// The method to register view models
        /// </summary>
        public static void RegisterViewModels()
        {
            // Each registration pairs a factory lambda with the type it is resolved under, and
            // view models are keyed by their concrete types. Arguments written here as null or
            // false are exactly what every container-built instance receives.
            ApplicationContainer.RegisterType(() => new AddSymptomDetailViewModel(null, null), typeof(AddSymptomDetailViewModel));
            ApplicationContainer.RegisterType(() => new SymptomJournalMainViewModel(null), typeof(SymptomJournalMainViewModel));
            ApplicationContainer.RegisterType(() => new SelectSymptomsViewModel(null), typeof(SelectSymptomsViewModel));
            ApplicationContainer.RegisterType(() => new SymptomSummaryViewModel(null), typeof(SymptomSummaryViewModel));
            ApplicationContainer.RegisterType(() => new SymptomHistoryMainViewModel(), typeof(SymptomHistoryMainViewModel));
            ApplicationContainer.RegisterType(() => new AboutViewModel(), typeof(AboutViewModel));
            ApplicationContainer.RegisterType(() => new HelpViewModel(), typeof(HelpViewModel));
            ApplicationContainer.RegisterType(() => new TellMeMorePageViewModel(), typeof(TellMeMorePageViewModel));
            ApplicationContainer.RegisterType(() => new BeforeYouBeginViewModel(), typeof(BeforeYouBeginViewModel));
            ApplicationContainer.RegisterType(() => new EnterNameViewModel(), typeof(EnterNameViewModel));
            ApplicationContainer.RegisterType(() => new SignUpViewModel(), typeof(SignUpViewModel));
            ApplicationContainer.RegisterType(() => new DeviceSerialNumberViewModel(), typeof(DeviceSerialNumberViewModel));
            ApplicationContainer.RegisterType(() => new RegisteredCheckEmailViewModel(), typeof(RegisteredCheckEmailViewModel));
            ApplicationContainer.RegisterType(() => new ChangeEmailViewModel(), typeof(ChangeEmailViewModel));
            ApplicationContainer.RegisterType(() => new ChangeEmailCheckYourEmailViewModel(), typeof(ChangeEmailCheckYourEmailViewModel));
            ApplicationContainer.RegisterType(() => new SignUpWaitingForEnrollmentViewModel(), typeof(SignUpWaitingForEnrollmentViewModel));
            ApplicationContainer.RegisterType(() => new ForgotPasswordCheckYourEmailViewModel(), typeof(ForgotPasswordCheckYourEmailViewModel));
            ApplicationContainer.RegisterType(() => new ForgotPasswordEnterEmailViewModel(), typeof(ForgotPasswordEnterEmailViewModel));
            ApplicationContainer.RegisterType(() => new SignInViewModel(), typeof(SignInViewModel));
            ApplicationContainer.RegisterType(() => new SignUpSignInViewModel(), typeof(SignUpSignInViewModel));
            ApplicationContainer.RegisterType(() => new SignUpProgressViewModel(), typeof(SignUpProgressViewModel));
            ApplicationContainer.RegisterType(() => new SignInViewModel(), typeof(SignInViewModel));
            ApplicationContainer.RegisterType(() => new SignInClinicLocationViewModel(), typeof(SignInClinicLocationViewModel));
            ApplicationContainer.RegisterType(() => new DashboardPageViewModel(), typeof(DashboardPageViewModel));
            ApplicationContainer.RegisterType(() => new MainTabbedPageViewModel(), typeof(MainTabbedPageViewModel));
            ApplicationContainer.RegisterType(() => new HomePageViewModel(), typeof(HomePageViewModel));
            ApplicationContainer.RegisterType(() => new MainTabbedPageOnboardingViewModel(), typeof(MainTabbedPageOnboardingViewModel));
            ApplicationContainer.RegisterType(() => new DashboardPageOnboardingViewModel(), typeof(DashboardPageOnboardingViewModel));
            ApplicationContainer.RegisterType(() => new OnboardingViewModel(), typeof(OnboardingViewModel));
            ApplicationContainer.RegisterType(() => new SplashScreenViewModel(), typeof(SplashScreenViewModel));
            ApplicationContainer.RegisterType(() => new TermsOfUseViewModel(), typeof(TermsOfUseViewModel));
            ApplicationContainer.RegisterType(() => new PrivacyStatementViewModel(), typeof(PrivacyStatementViewModel));
            ApplicationContainer.RegisterType(() => new ForgotPasswordEnterEmailViewModel(), typeof(ForgotPasswordEnterEmailViewModel));
            ApplicationContainer.RegisterType(() => new ForgotPasswordCheckYourEmailViewModel(), typeof(ForgotPasswordCheckYourEmailViewModel));
            // Like the symptom journal view models above, this factory passes null for all three
            // constructor arguments on every creation.
            ApplicationContainer.RegisterType(() => new MyVitalsMainPageViewModel(null, null, null), typeof(MyVitalsMainPageViewModel));
            ApplicationContainer.RegisterType(() => new WeightManualEntryViewModel(null), typeof(WeightManualEntryViewModel));
            ApplicationContainer.RegisterType(() => new BloodPressureManualEntryViewModel(null), typeof(BloodPressureManualEntryViewModel));
            ApplicationContainer.RegisterType(() => new MyProfileViewModel(), typeof(MyProfileViewModel));
            ApplicationContainer.RegisterType(() => new EditProfileViewModel(), typeof(EditProfileViewModel));
            ApplicationContainer.RegisterType(() => new MessagePreferencesViewModel(), typeof(MessagePreferencesViewModel));
            ApplicationContainer.RegisterType(() => new MasterMenuViewModel(), typeof(MasterMenuViewModel));
            ApplicationContainer.RegisterType(() => new MyPaceMakerViewModel(), typeof(MyPaceMakerViewModel));
            ApplicationContainer.RegisterType(() => new PhysicalActivityMainPageViewModel(), typeof(PhysicalActivityMainPageViewModel));
            ApplicationContainer.RegisterType(() => new VitalsSettingsViewModel(), typeof(VitalsSettingsViewModel));
            ApplicationContainer.RegisterType(() => new SettingsViewModel(), typeof(SettingsViewModel));
            ApplicationContainer.RegisterType(() => new EducationCategoryViewModel(), typeof(EducationCategoryViewModel));
            ApplicationContainer.RegisterType(() => new EducationDetailViewModel(), typeof(EducationDetailViewModel));
            ApplicationContainer.RegisterType(() => new EducationArticleListViewModel(), typeof(EducationArticleListViewModel));
            ApplicationContainer.RegisterType(() => new SymptomMarkingViewModel(), typeof(SymptomMarkingViewModel));
            ApplicationContainer.RegisterType(() => new SymptomMarkingProgressViewModel(), typeof(SymptomMarkingProgressViewModel));
            ApplicationContainer.RegisterType(() => new SymptomRecordingConfirmationViewModel(), typeof(SymptomRecordingConfirmationViewModel));
            ApplicationContainer.RegisterType(() => new SymptomMarkingPrimaryDeviceViewModel(), typeof(SymptomMarkingPrimaryDeviceViewModel));
            ApplicationContainer.RegisterType(() => new SymptomMarkingNotPrimaryDeviceViewModel(), typeof(SymptomMarkingNotPrimaryDeviceViewModel));
            ApplicationContainer.RegisterType(() => new SymptomChooseOneAnswerViewModel(), typeof(SymptomChooseOneAnswerViewModel));
            ApplicationContainer.RegisterType(() => new SymptomSubmitViewModel(), typeof(SymptomSubmitViewModel));
            ApplicationContainer.RegisterType(() => new SymptomMarkSummaryViewModel(), typeof(SymptomMarkSummaryViewModel));
            ApplicationContainer.RegisterType(() => new ForceQuitViewModel(), typeof(ForceQuitViewModel));
            ApplicationContainer.RegisterType(() => new SymptomHistoryMainOnBoardingViewModel(), typeof(SymptomHistoryMainOnBoardingViewModel));
            ApplicationContainer.RegisterType(() => new DismissibleNotificationCardViewModel(), typeof(DismissibleNotificationCardViewModel));
            ApplicationContainer.RegisterType(() => new NonDismissibleNotificationCardViewModel(), typeof(NonDismissibleNotificationCardViewModel));
            ApplicationContainer.RegisterType(() => new PhysicalActivityOnBoardingViewModel(), typeof(PhysicalActivityOnBoardingViewModel));
            ApplicationContainer.RegisterType(() => new EducationOnBoardingViewModel(), typeof(EducationOnBoardingViewModel));
            // The message service is resolved inside the lambda, when the view model is created,
            // so IPatientMessageAggregateService must be registered by then; RegisterServices
            // registers it.
            ApplicationContainer.RegisterType(() => new MessagesInboxViewModel(ApplicationContainer.Resolve<IPatientMessageAggregateService>()), typeof(MessagesInboxViewModel));
            ApplicationContainer.RegisterType(() => new DoesYourClinicKnowConfirmationPageSheetViewModel(), typeof(DoesYourClinicKnowConfirmationPageSheetViewModel));
            ApplicationContainer.RegisterType(() => new ConsultYourClinicConfirmationPageSheetViewModel(), typeof(ConsultYourClinicConfirmationPageSheetViewModel));
            ApplicationContainer.RegisterType(() => new StayCloseToTransmissionPageSheetViewModel(), typeof(StayCloseToTransmissionPageSheetViewModel));
            ApplicationContainer.RegisterType(() => new SendAnotherTransmissionConfirmationPageSheetViewModel(), typeof(SendAnotherTransmissionConfirmationPageSheetViewModel));
            ApplicationContainer.RegisterType(() => new TransmissionCannotBeSentPageSheetViewModel(), typeof(TransmissionCannotBeSentPageSheetViewModel));
            ApplicationContainer.RegisterType(() => new TransmissionNotSentPageSheetViewModel(), typeof(TransmissionNotSentPageSheetViewModel));
            ApplicationContainer.RegisterType(() => new TransmissionMissedPageSheetViewModel(), typeof(TransmissionMissedPageSheetViewModel));
            ApplicationContainer.RegisterType(() => new HelpPageSheetViewModel(), typeof(HelpPageSheetViewModel));
            ApplicationContainer.RegisterType(() => new AccountDeletionFailedPageSheetViewModel(), typeof(AccountDeletionFailedPageSheetViewModel));
            ApplicationContainer.RegisterType(() => new AcknowledgeAccountDeletionPageSheetViewModel(), typeof(AcknowledgeAccountDeletionPageSheetViewModel));
            ApplicationContainer.RegisterType(() => new HelpAccountDeletionPageSheetViewModel(), typeof(HelpAccountDeletionPageSheetViewModel));
            ApplicationContainer.RegisterType(() => new AccountSuccessfullyDeletedPageSheetViewModel(), typeof(AccountSuccessfullyDeletedPageSheetViewModel));
            // This and the two onboarding message view models below use the same deferred lookup.
            // Each receives whatever the container returns for IPatientMessageAggregateService at
            // creation time.
            ApplicationContainer.RegisterType(() => new MessageDetailViewModel(ApplicationContainer.Resolve<IPatientMessageAggregateService>()), typeof(MessageDetailViewModel));
            ApplicationContainer.RegisterType(() => new MessagesInboxOnBoardingViewModel(ApplicationContainer.Resolve<IPatientMessageAggregateService>()), typeof(MessagesInboxOnBoardingViewModel));
            ApplicationContainer.RegisterType(() => new MessageDetailOnboardingViewModel(ApplicationContainer.Resolve<IPatientMessageAggregateService>()), typeof(MessageDetailOnboardingViewModel));
            ApplicationContainer.RegisterType(() => new HeartRatePdsViewModel(null, false), typeof(HeartRatePdsViewModel));
            ApplicationContainer.RegisterType(() => new DataSummaryViewModel(null), typeof(DataSummaryViewModel));
            ApplicationContainer.RegisterType(() => new HealthDataInfoViewModel(), typeof(HealthDataInfoViewModel));
            ApplicationContainer.RegisterType(() => new TransmissionsLogViewModel(null), typeof(TransmissionsLogViewModel));
            ApplicationContainer.RegisterType(() => new DataSummaryOnBoardingViewModel(), typeof(DataSummaryOnBoardingViewModel));
            ApplicationContainer.RegisterType(() => new ActiveMovementPdsOnBoardingViewModel(), typeof(ActiveMovementPdsOnBoardingViewModel));
            ApplicationContainer.RegisterType(() => new HeartRatePdsOnBoardingViewModel(), typeof(HeartRatePdsOnBoardingViewModel));
            ApplicationContainer.RegisterType(() => new TransmissionsLogOnBoardingViewModel(), typeof(TransmissionsLogOnBoardingViewModel));
            ApplicationContainer.RegisterType(() => new AcknowledgementViewModel(), typeof(AcknowledgementViewModel));
            ApplicationContainer.RegisterType(() => new ActiveMovementPdsViewModel(null, false), typeof(ActiveMovementPdsViewModel));
            ApplicationContainer.RegisterType(() => new UnenrollViewModel(), typeof(UnenrollViewModel));
        }

        /// <summary>
        /// Registers infrastructure, data, device and messaging services, almost all through
        /// RegisterTypeAsSingleInstance and under their interfaces. Dependencies are resolved
        /// inside the factories, so order within this method only matters for the one lookup made
        /// immediately: the IPlatformStateService check.
        /// </summary>
        private static void RegisterServices()
        {
            // The patient message aggregate later resolves this dependency service to obtain an
            // IAssetFilePath for the app messenger adapter.
            ApplicationContainer.RegisterTypeAsSingleInstance(() => new Infrastructure.Utilities.DependencyService.DependencyService(), typeof(IDependencyService));
            ApplicationContainer.RegisterTypeAsSingleInstance(() => new NavigationService(), typeof(INavigationService));
            // Both gateway types receive the INetworkService resolved when they are first created.
            // NetworkService is registered further down, which works because the lookup is
            // deferred to the factory.
            ApplicationContainer.RegisterTypeAsSingleInstance(() => new CareLinkGateways(ApplicationContainer.Resolve<INetworkService>()), typeof(ICareLinkGateways));
            ApplicationContainer.RegisterTypeAsSingleInstance(() => new TormeVias(ApplicationContainer.Resolve<INetworkService>()), typeof(ITormeVia));

            // Registered under its concrete type rather than an interface, with null as its
            // constructor argument.
            ApplicationContainer.RegisterTypeAsSingleInstance(() => new UserAccountState(null), typeof(UserAccountState));

            // This factory supplies the context-specific repositories handed to AppMessenger,
            // TransmissionHistoryService, PerformanceTransaction and MLifeInboxService.
            // OnboardingStatusProvider receives the factory itself.
            ApplicationContainer.RegisterTypeAsSingleInstance(() => new RepositoryFactory(), typeof(IRepositoryFactory));
            // Unlike the repository factory above, IRepository is registered with RegisterType
            // rather than the single-instance variant.
            ApplicationContainer.RegisterType(() => new Repository(), typeof(IRepository));
            // This user registration is one of the four services OnboardingPopupHandler receives
            // when it is first created.
            ApplicationContainer.RegisterTypeAsSingleInstance(() => new PellaRelUser(), typeof(IPellaRelUser));

            // This and the weight, blood pressure, questionnaire and symptom marking data services
            // below are started later. ResolveServices resolves each one and calls its start or
            // initialize method.
            ApplicationContainer.RegisterTypeAsSingleInstance(() => new SymptomJournalDataService(null), typeof(ISymptomJournalDataService));
            ApplicationContainer.RegisterTypeAsSingleInstance(() => new SymptomDataService(null), typeof(ISymptomDataService));

            // The popup service is also handed to OnboardingPopupHandler, together with the
            // navigation, cross-platform and user registrations.
            ApplicationContainer.RegisterTypeAsSingleInstance(() => new PopUpService(), typeof(IPopUpService));

            ApplicationContainer.RegisterTypeAsSingleInstance(() => new OnBoardingGuideService(), typeof(IOnBoardingGuideService));

            ApplicationContainer.RegisterTypeAsSingleInstance(() => new WeightMeasurementDataService(null), typeof(IWeightMeasurementDataService));

            ApplicationContainer.RegisterTypeAsSingleInstance(() => new BloodPressureMeasurementDataService(null), typeof(IBloodPressureMeasurementDataService));

            ApplicationContainer.RegisterTypeAsSingleInstance(() => new PlatformService(), typeof(IPlatformService));

            ApplicationContainer.RegisterTypeAsSingleInstance(() => new CrossPlatformService(), typeof(ICrossPlatformService));

            ApplicationContainer.RegisterTypeAsSingleInstance(() => new PlatformStateEvents(), typeof(IPlatformStateEvents));

            // Resolved by the services and view models, and registered by nothing else.
            ApplicationContainer.RegisterTypeAsSingleInstance(() => new NetworkService(), typeof(INetworkService));
            // A platform head that reads the phone's settings itself (the phone's host) has registered its own.
            if (ApplicationContainer.Resolve<IPlatformStateService>() == null)
            {
                // Reached only when resolving IPlatformStateService gave null. A non-null result
                // keeps the earlier registration and skips this default.
                ApplicationContainer.RegisterTypeAsSingleInstance(() => new PlatformStateService(), typeof(IPlatformStateService));
            }

            ApplicationContainer.RegisterTypeAsSingleInstance(() => new ApplicationService(null, null, null, null), typeof(IApplicationService));

            ApplicationContainer.RegisterTypeAsSingleInstance(() => new PromiscuousScanService(), typeof(IPromiscuousScanService));
            ApplicationContainer.RegisterTypeAsSingleInstance(() => new CommStateCallService(), typeof(ICommStateCallService));
            ApplicationContainer.RegisterTypeAsSingleInstance(() => new DevicesManager(), typeof(IDevicesManager));

            ApplicationContainer.RegisterTypeAsSingleInstance(() => new SymptomQuestionnaireDataService(), typeof(ISymptomQuestionnaireDataService));

            ApplicationContainer.RegisterTypeAsSingleInstance(() => new SymptomMarkingDataService(null), typeof(ISymptomMarkingDataService));

            // A view model type registered among the services, through
            // RegisterTypeAsSingleInstance and under its concrete type, rather than in
            // RegisterViewModels with RegisterType.
            ApplicationContainer.RegisterTypeAsSingleInstance(() => new SymptomMarkingBaseViewModel(), typeof(SymptomMarkingBaseViewModel));

            ApplicationContainer.RegisterTypeAsSingleInstance(() => new SymptomMarkingCommon(), typeof(ISymptomMarkingCommon));

            // This key-value storage is one of the three dependencies AppMessenger resolves below.
            ApplicationContainer.RegisterTypeAsSingleInstance(() => new KeyValueStorage(), typeof(IKeyValueStorage));

            ApplicationContainer.RegisterTypeAsSingleInstance(() => new ConnectionStatusService(), typeof(IConnectionStatusService));

            // CloudProvider is the IConfigurationDataProvider that FeatureConfigurationService
            // receives in the next registration.
            ApplicationContainer.RegisterTypeAsSingleInstance(() => new CloudProvider(), typeof(IConfigurationDataProvider));

            ApplicationContainer.RegisterTypeAsSingleInstance(() => new FeatureConfigurationService(ApplicationContainer.Resolve<IConfigurationDataProvider>()), typeof(IFeatureConfigurationService));

            // AppMessenger gets the repository for the NotificationProvider context, the network
            // service and key-value storage, all resolved when the messenger is first created.
            ApplicationContainer.RegisterTypeAsSingleInstance(() => new AppMessenger(
                ApplicationContainer.Resolve<IRepositoryFactory>().GetRepository(RepositoryContext.NotificationProvider),
                ApplicationContainer.Resolve<INetworkService>(),
                ApplicationContainer.Resolve<IKeyValueStorage>()), typeof(IAppMessenger));

            // Combines the CareLink gateways with the repository for the
            // TransmissionHistoryProvider context. The patient message aggregate below wraps this
            // service in a messaging adapter.
            ApplicationContainer.RegisterTypeAsSingleInstance(() => new TransmissionHistoryService(ApplicationContainer.Resolve<ICareLinkGateways>(), ApplicationContainer.Resolve<IRepositoryFactory>().GetRepository(RepositoryContext.TransmissionHistoryProvider)), typeof(ITransmissionHistoryService));

            ApplicationContainer.RegisterTypeAsSingleInstance(() => new EducationService(), typeof(IEducationService));
            ApplicationContainer.RegisterTypeAsSingleInstance(() => new EducationHelper(), typeof(IEducationHelper));

            ApplicationContainer.RegisterTypeAsSingleInstance(() => new JwtDecoderHelper(), typeof(IJwtDecoderHelper));

            ApplicationContainer.RegisterTypeAsSingleInstance(() => new BluetoothAnalyticsDataServices(), typeof(IBluetoothAnalyticsDataServices));
            ApplicationContainer.RegisterTypeAsSingleInstance(() => new PostAnalyticsOperation(), typeof(IPostAnalyticsOperation));

            // The onboarding status provider receives the repository factory itself, not a single
            // context repository like the messaging services.
            ApplicationContainer.RegisterTypeAsSingleInstance(() => new OnboardingStatusProvider(ApplicationContainer.Resolve<IRepositoryFactory>()), typeof(IOnboardingStatusProvider));

            ApplicationContainer.RegisterTypeAsSingleInstance(() => new PellaRelPreferences(), typeof(IPellaRelPreferences));

            ApplicationContainer.RegisterTypeAsSingleInstance(() => new LogUploader(), typeof(ILogUploader));

            // The loading service is registered with RegisterType, unlike the single-instance
            // services around it.
            ApplicationContainer.RegisterType(() => new StrategicLoadingService(), typeof(ILoadingService));

            // Uses the repository for the PerformanceTransaction context, fetched from the factory
            // when this factory first runs.
            ApplicationContainer.RegisterTypeAsSingleInstance(() => new PerformanceTransaction(ApplicationContainer.Resolve<IRepositoryFactory>().GetRepository(RepositoryContext.PerformanceTransaction)), typeof(IPerformanceTransaction));

            ApplicationContainer.RegisterTypeAsSingleInstance(() =>
            {
                // The network service is resolved into a local first, and the MLifeInboxProvider
                // repository is fetched in the argument list. Both lookups run on first creation.
                var networkService = ApplicationContainer.Resolve<INetworkService>();
                return new MLifeInboxService(ApplicationContainer.Resolve<IRepositoryFactory>().GetRepository(RepositoryContext.MLifeInboxProvider), networkService);
            }, typeof(IMLifeInboxService));

            ApplicationContainer.RegisterTypeAsSingleInstance(() =>
                {
                    // Builds the three message sources that PatientMessageAggregateService
                    // combines. The adapters are created in one order and added in another. The
                    // list handed to the aggregate holds the app messenger adapter first, then
                    // transmission history, then the mLife inbox.
                    var messages = new List<IPatientMessageService>();
                    var transmissionHistoryAdapter = new TransmissionHistoryPatientMessagingAdapter(ApplicationContainer.Resolve<ITransmissionHistoryService>());
                    // The null-conditional call passes null as the asset path, instead of
                    // throwing, when IDependencyService resolves to null.
                    var appMessengerAdapter = new AppMessengerPatientMessageAdapter(ApplicationContainer.Resolve<IAppMessenger>(), ApplicationContainer.Resolve<IDependencyService>()?.Get<IAssetFilePath>());
                    var mLifeInboxAdapter = new MLifeInboxAdapter(ApplicationContainer.Resolve<IMLifeInboxService>());
                    messages.Add(appMessengerAdapter);
                    messages.Add(transmissionHistoryAdapter);
                    messages.Add(mLifeInboxAdapter);
                    // Creating the aggregate pulls in ITransmissionHistoryService, IAppMessenger,
                    // IDependencyService and IMLifeInboxService, and through them their own
                    // network and repository dependencies.
                    return new PatientMessageAggregateService(messages);
                }, typeof(IPatientMessageAggregateService));

            // Created with two null arguments. ResolveServices resolves this repository and
            // discards the result, so its factory runs during startup initialization.
            ApplicationContainer.RegisterTypeAsSingleInstance(() => new PatientHealthDataRepository(null, null), typeof(IPatientHealthDataRepository));

            // OnboardingPopupHandler is registered under its concrete type and takes four services that are
            // resolved when it is first created.
            ApplicationContainer.RegisterTypeAsSingleInstance(() => new OnboardingPopupHandler(ApplicationContainer.Resolve<IPellaRelUser>(),
                                                                  ApplicationContainer.Resolve<IPopUpService>(),
                                                                  ApplicationContainer.Resolve<INavigationService>(),
                                                                  ApplicationContainer.Resolve<ICrossPlatformService>()), typeof(OnboardingPopupHandler));

            ApplicationContainer.RegisterTypeAsSingleInstance(() => PendoServiceFactory.CreatePendoService(), typeof(IPendoService));
        }

        /// <summary>
        /// Registers the remaining types
        /// </summary>
        public static void RegisterOtherTypes()
        {
        }
        
        /// <summary>
        /// Method to resolve services
        /// </summary>
        public static void ResolveServices(TaskCompletionSource<bool> taskCompletionSource = null)
        {
            // Runs on the thread pool and returns at once. The method is void, so callers learn
            // the outcome only through taskCompletionSource or by reading IsDBServicesInitialized.
            // Every type resolved below is registered in RegisterServices, which therefore has to
            // run first.
            Task.Run(() =>
            {
                try
                {
                    // The four start calls and two initialize calls run one after another on this
                    // task. An exception from any of them skips the remaining steps and jumps to
                    // the catch, leaving later services unstarted.
                    ApplicationContainer.Resolve<ISymptomJournalDataService>().StartDatabaseService();
                    ApplicationContainer.Resolve<ISymptomDataService>().StartDatabaseService();
                    ApplicationContainer.Resolve<IBloodPressureMeasurementDataService>().StartDatabaseService();
                    ApplicationContainer.Resolve<IWeightMeasurementDataService>().StartDatabaseService();
                    ApplicationContainer.Resolve<ISymptomQuestionnaireDataService>().InitializeDatabaseService();
                    ApplicationContainer.Resolve<ISymptomMarkingDataService>().InitializeDatabaseService();
                    // The result is discarded; this line only makes the container build the health
                    // data repository before initialization is reported complete.
                    ApplicationContainer.Resolve<IPatientHealthDataRepository>();
                    // The flag is set before SetResult, so a caller awaiting the completion source
                    // sees true when it resumes.
                    IsDBServicesInitialized = true;
                    // With a null source the call is fire-and-forget. SetResult throws if the
                    // source has already completed, so each source should be passed to only one
                    // call.
                    taskCompletionSource?.SetResult(true);
                }
                catch (System.Exception exception)
                {
                    // Any exception from a resolve, start or initialize call lands here. It is
                    // logged and not rethrown, so a failure surfaces only as a false result and
                    // flag.
                    Logger.Error(exception, "Failed to Initialize Services: ");
                    taskCompletionSource?.SetResult(false);
                    // Reset to false so a failed run after an earlier successful one does not
                    // leave true in place.
                    IsDBServicesInitialized = false;
                }
            });
        }

        /// <summary>
        /// Resolve the interface into the implementation
        /// </summary>
        /// <typeparam name="T">Interface</typeparam>
        /// <returns>Type of the implementation</returns>
        public static T Resolve<T>() where T : class
        {
            // Thin wrapper over ApplicationContainer.Resolve. The class constraint accepts
            // interfaces and concrete classes alike, and the result is whatever the container
            // returns for T.
            return ApplicationContainer.Resolve<T>();
        }
    }
}
