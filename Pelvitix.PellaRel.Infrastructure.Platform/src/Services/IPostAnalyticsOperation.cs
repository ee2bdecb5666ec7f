/*
 * Declares posting of Bluetooth analytics data and conversion of one record into App Center typed
 * properties.
 */
using Pelvitix.PellaRel.Infrastructure.Platform.AnalyticsService.Model;
using Pelvitix.PellaRel.Infrastructure.Platform.AnalyticsService.Model.AppCenterSchema;

namespace Pelvitix.PellaRel.Infrastructure.Platform.AnalyticsService.Services
{
    public interface IPostAnalyticsOperation
    {
        void PostBluetoothAnalyticsData();
        Property[] GetTypedProperties(BluetoothAnalyticsData log);
    }
}
