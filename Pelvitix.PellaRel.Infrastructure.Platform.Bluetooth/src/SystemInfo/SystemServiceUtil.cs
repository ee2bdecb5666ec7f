/*
 * Scans Android's running-service list and reports whether the first service whose class name
 * contains the given text as a substring is started. With no match it returns false.
 */
using System;
using System.Linq;

using Android.App;
using Android.Content;

namespace Pelvitix.PellaRel.Infrastructure.Platform.Bluetooth.Droid.SystemInfo
{
    public static class SystemServiceUtil
    {
            public static bool isServiceRunning(string serviceName)
            {
                foreach (var item in ((ActivityManager)Application.Context
                       .GetSystemService(Context.ActivityService)).GetRunningServices(int.MaxValue))
                {
                        if (item.Service.ClassName.Contains(serviceName))
                            return item.Started ? true : false;
                }
                return false;
            }
    }
}
