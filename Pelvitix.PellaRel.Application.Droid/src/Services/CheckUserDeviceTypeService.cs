/*
 * Records that this Android device is treated as BYOD the first time the check runs. If the secure
 * key-value store has no IsMmpPhone value, it stores "false" under that key and sends an
 * MMP_VS_BYOD analytics event with Byod as its value. Later calls find the stored value and do
 * nothing. Any exception, including one from resolving the store, is logged at Information level
 * and swallowed.
 */
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Infrastructure.Common;
using Pelvitix.PellaRel.Infrastructure.Repository;
using Pelvitix.PellaRel.Infrastructure.Utilities.DependencyService;
using Serilog;
using System;
using System.Collections.Generic;

namespace Pelvitix.PellaRel.Application.Droid.Services
{
    public class CheckUserDeviceTypeService : ICheckUserDeviceTypeService
    {
        private static ILogger Logger => Log.ForContext("SourceContext", "GetUserDeviceTypeService");

        public void CheckUserDeviceType()
        {
            try
            {
                var _keyValueStorage = ViewModelLocator.Resolve<IKeyValueStorage>();
                var firstTime = _keyValueStorage.GetSecureValue<string>("IsMmpPhone");
                // Null or empty means the check has not run yet, and any stored value, including
                // "false", skips it.
                if (String.IsNullOrEmpty(firstTime))
                {
                    // This call takes the value first and the key second.
                    _keyValueStorage.PutSecureValue("false", "IsMmpPhone");

                    Logger.Information("Setting BYOD as this is an Android phone.");
                    string eventName = "MMP_VS_BYOD";
                    Dictionary<string, string> parameters = new Dictionary<string, string> { { "Mmp or Byod", "Byod" } };
                    PellaRelAnalytics.TrackEvent(eventName, parameters);
                }
            }
            catch (Exception exception)
            {
                Logger.Information(exception, "Exception thrown while doing the MMP vs BYOD check.");
            }
        }
    }
}
