using System;

namespace Pelvitix.PellaRel.Infrastructure.Platform.AnalyticsService.Interface
{
    /// <summary>
    /// Interface for analytic information.
    /// </summary>
    public interface IAnalyticInformation
    {
        /// <summary>
        /// Gets the mobile installation identifier.
        /// </summary>
        /// <returns>guid mobile installation identifier</returns>
        Guid GetMobileInstallationId();
    }
}
