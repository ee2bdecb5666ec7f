/*
 * Reads and writes the single MyVitalsSettings record stored under a fixed key, resolving the
 * key-value storage from the container on every call.
 */
using Pelvitix.PellaRel.Domain.PatientEngagement.MyVitalsContext.Model;
using Pelvitix.PellaRel.Infrastructure.Repository;
using Pelvitix.PellaRel.Infrastructure.Utilities.ApplicationContainer;

namespace Pelvitix.PellaRel.Domain.PatientEngagement.MyVitalsContext.Services
{
    /// <summary>
    /// The patient's vitals settings, kept in the phone's key-value storage; the defaults until the
    /// patient saves some.
    /// </summary>
    public static class MyVitalsSettingsService
    {
        private const string SettingsKey = nameof(MyVitalsSettings);

        private static IKeyValueStorage Storage => ApplicationContainer.Resolve<IKeyValueStorage>();

        public static bool IsSettingsStored()
        {
            // False until the first save, because a missing record reads back as null.
            return Storage.GetSecureValue<MyVitalsSettings>(SettingsKey) != null;
        }

        public static MyVitalsSettings GetMyVitalsSettings()
        {
            // The defaults are built fresh on each call and never stored, so IsSettingsStored
            // stays false until SaveMyVitalsSettings runs.
            return Storage.GetSecureValue<MyVitalsSettings>(SettingsKey) ?? new MyVitalsSettings();
        }

        public static void SaveMyVitalsSettings(MyVitalsSettings settings)
        {
            Storage.PutSecureValue(settings, SettingsKey);
        }
    }
}
