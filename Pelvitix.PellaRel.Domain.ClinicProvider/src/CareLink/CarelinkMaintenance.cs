using System;

namespace Pelvitix.PellaRel.Domain.ClinicProvider.CareLink
{
    /// <summary>
    /// CareLink's maintenance windows: how long the app tells the patient to wait when the server
    /// gives no time of its own.
    /// </summary>
    public static class CarelinkMaintenance
    {
        public static TimeSpan DefaultCarelinkTimeout { get; } = TimeSpan.FromHours(1);
    }
}
