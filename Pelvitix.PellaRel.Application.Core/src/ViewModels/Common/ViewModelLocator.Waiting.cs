/*
 * Registers services with the application container through factory delegates, so each object is
 * built only when the container invokes its factory, not while registering. RegisterServices keys
 * a group of services by their interfaces with RegisterTypeAsSingleInstance, and
 * RegisterOtherTypes adds a type with RegisterType. Most factories take no arguments and depend on
 * nothing else in the container. The push notification registration helper is the exception: its
 * factory resolves IKeyValueStorage and IPellaRelUser from the same container, which ties it to
 * those registrations.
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
using Pelvitix.PellaRel.Domain.DataProvider.ConfigurationDataProvider.Services;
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
using Pelvitix.PellaRel.Infrastructure.Network.CertificateTrust;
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
using PerformanceDataTracker;
using Pelvitix.PellaRel.Domain.ClinicProvider.CareLink;
using System.Collections.Generic;
using System.Threading.Tasks;
using Pelvitix.PellaRel.Domain.PatientEngagement.SymptomJournalContext;

namespace Pelvitix.PellaRel.Application.Core.ViewModels.Common
{
    /// <summary>
    /// Registrations whose classes are not in the build yet. This piece is left out of the build;
    /// each registration moves back into ViewModelLocator.cs when its class builds.
    /// </summary>
    public static partial class ViewModelLocator
    {
        /// <summary>
        /// Private, so only ViewModelLocator's own code can call it. The order of these
        /// registrations does not matter for dependencies resolved inside a factory, because they
        /// are looked up when that factory runs. IKeyValueStorage and IPellaRelUser therefore only
        /// need to be registered by the time IPushNotificationRegistrationHelper is first resolved.
        /// </summary>
        private static void RegisterServices()
        {
            // SecureStorage has a parameterless factory, so it is built without any other
            // container service, and callers reach it only through ISecureStorage.
            ApplicationContainer.RegisterTypeAsSingleInstance(() => new SecureStorage(), typeof(ISecureStorage));
            // BroadNotificationHelperService follows the same pattern; the interface type given as
            // the second argument is the key that a later Resolve must use.
            ApplicationContainer.RegisterTypeAsSingleInstance(() => new BroadNotificationHelperService(), typeof(IBroadNotificationHelperService));
            // FileWrapper is reached through IFileWrapper and, like the services around it, takes
            // no constructor arguments.
            ApplicationContainer.RegisterTypeAsSingleInstance(() => new FileWrapper(), typeof(IFileWrapper));
            // ConfigurationDataService is built with no arguments, so this factory hands it
            // nothing from the container; whatever it needs must come from its own code.
            ApplicationContainer.RegisterTypeAsSingleInstance(() => new ConfigurationDataService(), typeof(IConfigurationDataService));
            // CertificateTrustManager goes through RegisterTypeAsSingleInstance like the services
            // above, unlike the RegisterType call used for BufferBuilder below.
            ApplicationContainer.RegisterTypeAsSingleInstance(() => new CertificateTrustManager(), typeof(ICertificateTrustManager));
            // This factory resolves the same key-value storage and user as the other
            // single-instance consumers of IKeyValueStorage and IPellaRelUser.
            ApplicationContainer.RegisterTypeAsSingleInstance(() => new PushNotificationRegistrationHelper(ApplicationContainer.Resolve<IKeyValueStorage>(), ApplicationContainer.Resolve<IPellaRelUser>()), typeof(IPushNotificationRegistrationHelper));
        }

        /// <summary>
        /// Public, unlike RegisterServices, so code outside ViewModelLocator may call it. It uses
        /// RegisterType with a parameterless factory instead of the single-instance call.
        /// </summary>
        public static void RegisterOtherTypes()
        {
            // BufferBuilder is registered per resolve, so each caller gets its own builder.
            ApplicationContainer.RegisterType(() => new BufferBuilder(), typeof(IBufferBuilder));
        }
    }
}
