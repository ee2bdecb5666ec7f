using System;
using System.Collections.Concurrent;
using System.Threading.Tasks;
using Pelvitix.PellaRel.Domain.ClinicProvider.CareLink.PatientGateway.Enums;
using Pelvitix.PellaRel.Domain.ClinicProvider.CareLink.PatientGateway.Models;
using Pelvitix.PellaRel.Infrastructure.Common.Enums;
using Pelvitix.PellaRel.Infrastructure.Repository;
using Pelvitix.PellaRel.Infrastructure.Utilities.ApplicationContainer;

namespace Pelvitix.PellaRel.Domain.UserManagement
{
    /// <summary>
    /// What the app knows of the signed-in patient's account. Each value is kept in the key-value
    /// storage, so it outlives the app; values read once are held in memory until
    /// InitializeUserAccountState reads them again.
    /// </summary>
    public class UserAccountState
    {
        private const string KeyPrefix = "UserAccountState.";
        private readonly IKeyValueStorage _keyValueStorage;
        private readonly ConcurrentDictionary<string, object> _values = new ConcurrentDictionary<string, object>();

        /// <summary>
        /// Null takes the key-value storage of the application container.
        /// </summary>
        public UserAccountState(IKeyValueStorage keyValueStorage)
        {
            _keyValueStorage = keyValueStorage;
        }

        private IKeyValueStorage Storage => _keyValueStorage ?? ApplicationContainer.Resolve<IKeyValueStorage>();

        /// <summary>
        /// The patient's mLife message box.
        /// </summary>
        public string MessageBoxId => Get<string>(nameof(MessageBoxId));

        public string TenantId => Get<string>(nameof(TenantId));

        /// <summary>
        /// The app version that last ran; empty before the first start.
        /// </summary>
        public string AppVersion => Get<string>(nameof(AppVersion)) ?? string.Empty;

        public string TermsOfServiceAgreedVersion => Get<string>(nameof(TermsOfServiceAgreedVersion)) ?? string.Empty;

        public string PrivacyStatementAgreedVersion => Get<string>(nameof(PrivacyStatementAgreedVersion)) ?? string.Empty;

        /// <summary>
        /// The app version whose start checked the phone against the allowed-device list.
        /// </summary>
        public string AllowedlistCheckedVersion => Get<string>(nameof(AllowedlistCheckedVersion)) ?? string.Empty;

        public bool PushPermissionRequested => Get<bool>(nameof(PushPermissionRequested));

        public bool IsAppLaunchedAfterAppUpdate => Get<bool>(nameof(IsAppLaunchedAfterAppUpdate));

        public bool IsPatientDataUnenrolled => Get<bool>(nameof(IsPatientDataUnenrolled));

        /// <summary>
        /// The patient has acknowledged the sharing of their data; set here until UpdatePatientDataAcknowledgment keeps it.
        /// </summary>
        public bool IsPatientDataAcknowledged
        {
            get => Get<bool>(nameof(IsPatientDataAcknowledged));
            set => _values[nameof(IsPatientDataAcknowledged)] = value;
        }

        /// <summary>
        /// The sharing features of the patient and whether each is on: every feature, as nothing reports them one by one.
        /// </summary>
        public IReadOnlyDictionary<PdsFeatureId, bool> UserFeatures => Enum.GetValues<PdsFeatureId>().ToDictionary(feature => feature, feature => true);

        public bool IsPatientEnrolled => Get<bool>(nameof(IsPatientEnrolled));

        public bool IsUserAccountNameConfirmed => Get<bool>(nameof(IsUserAccountNameConfirmed));

        /// <summary>
        /// When the patient first signed in on this phone.
        /// </summary>
        public DateTime UserFirstAuthenticatedTime => Get<DateTime>(nameof(UserFirstAuthenticatedTime));

        public ProfileData UserProfile => Get<ProfileData>(nameof(UserProfile));

        public bool IsFirstTransmissionDone => Get<bool>(nameof(IsFirstTransmissionDone));

        public bool IsPushNotificationRegistered => Get<bool>(nameof(IsPushNotificationRegistered));

        /// <summary>
        /// The patient has agreed to the terms of use and the privacy statement once.
        /// </summary>
        public bool UserCompletedOnboarding => TermsOfServiceAgreedVersion.Length > 0 && PrivacyStatementAgreedVersion.Length > 0;

        /// <summary>
        /// The patient has agreed to the terms of use and the privacy statement of this version.
        /// </summary>
        public bool HasAgreedToTermsAndPrivacyStatementOf(string version) => TermsOfServiceAgreedVersion == version && PrivacyStatementAgreedVersion == version;

        public Guid MobileAppRegistrationId => Get<Guid>(nameof(MobileAppRegistrationId));

        public ClinicLocations ClinicLocation => Get<ClinicLocations>(nameof(ClinicLocation));

        public SymptomMarkingStatus SymptomMarking => Get<SymptomMarkingStatus>(nameof(SymptomMarking));

        public DeviceCommunicationStatus DeviceCommunicationStatus => Get<DeviceCommunicationStatus>(nameof(DeviceCommunicationStatus));

        /// <summary>
        /// The outcome of the database migration of this start.
        /// </summary>
        public DatabaseMigrationStatus AppUpdateMigrationStatus { get; set; }

        /// <summary>
        /// Drops the values held in memory, so that they are read from the storage again.
        /// </summary>
        public void InitializeUserAccountState()
        {
            _values.Clear();
        }

        public Task UpdateMessageBoxID(string messageBoxId) => Put(nameof(MessageBoxId), messageBoxId);

        public Task UpdateTenantID(string tenantId) => Put(nameof(TenantId), tenantId);

        public Task UpdateAppVersion(string appVersion) => Put(nameof(AppVersion), appVersion);

        public Task UpdateTermsOfServiceAgreedVersion(string version) => Put(nameof(TermsOfServiceAgreedVersion), version);

        public Task UpdatePrivacyStatementAgreedVersion(string version) => Put(nameof(PrivacyStatementAgreedVersion), version);

        public Task UpdateAllowedlistCheckedVersion(string version) => Put(nameof(AllowedlistCheckedVersion), version);

        public Task UpdatePushPermissionRequested(bool requested) => Put(nameof(PushPermissionRequested), requested);

        public Task UpdateIsAppLaunchedAfterAppUpdate(bool launchedAfterUpdate) => Put(nameof(IsAppLaunchedAfterAppUpdate), launchedAfterUpdate);

        public Task UpdateMobileAppRegistrationId(Guid registrationId) => Put(nameof(MobileAppRegistrationId), registrationId);

        public Task UpdateClinicLocation(ClinicLocations clinicLocation) => Put(nameof(ClinicLocation), clinicLocation);

        public Task UpdateIsPatientEnrolled(bool enrolled) => Put(nameof(IsPatientEnrolled), enrolled);

        public Task UpdateIsUserAccountNameConfirmed(bool confirmed) => Put(nameof(IsUserAccountNameConfirmed), confirmed);

        public Task UpdateUserFirstAuthenticatedTime(DateTime time) => Put(nameof(UserFirstAuthenticatedTime), time);

        public Task UpdateUserProfile(ProfileData profile) => Put(nameof(UserProfile), profile);

        /// <summary>
        /// Keeps the profile of the patient gateway's answer.
        /// </summary>
        public void UpdateProfileInformation(UserProfile userProfile) => Put(nameof(UserProfile), userProfile.ProfileData);

        public Task UpdatePatientID(string patientId) => Put("PatientId", patientId);

        public Task UpdateDeviceCommunicationStatus(DeviceCommunicationStatus status) => Put(nameof(DeviceCommunicationStatus), status);

        public Task UpdateIsFirstTransmissionDone(bool done) => Put(nameof(IsFirstTransmissionDone), done);

        public Task UpdatePatientDataAcknowledgment(bool acknowledged) => Put(nameof(IsPatientDataAcknowledged), acknowledged);

        public Task UpdatePatientDataUnenrolled(bool unenrolled) => Put(nameof(IsPatientDataUnenrolled), unenrolled);

        public Task UpdateSymptomMarking(SymptomMarkingStatus status) => Put(nameof(SymptomMarking), status);

        private T Get<T>(string name)
        {
            return (T)_values.GetOrAdd(name, key => Storage.GetSecureValue<T>(KeyPrefix + key));
        }

        private Task Put<T>(string name, T value)
        {
            Storage.PutSecureValue(value, KeyPrefix + name);
            _values[name] = value;
            return Task.CompletedTask;
        }
    }
}
