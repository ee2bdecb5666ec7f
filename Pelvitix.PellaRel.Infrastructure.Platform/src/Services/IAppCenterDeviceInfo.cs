/*
 * Declares a provider of App Center device details, an app secret and the App Center install id.
 */
using Pelvitix.PellaRel.Infrastructure.Platform.AnalyticsService.Model.AppCenterSchema;

namespace Pelvitix.PellaRel.Infrastructure.Platform.AnalyticsService.Services
{
    public interface IAppCenterDeviceInfo
    {
        AppCenterDevice GetAppCenterDeviceInfo();
        string GetAppSecret();
        // Returns App Center install Id.
        string GetInstallId();
    }
}
