/*
 * Makes sure the app can post notifications on Android. It returns true at once if the
 * POST_NOTIFICATIONS permission is already granted; otherwise it asks the user through
 * Xamarin.Essentials and returns whether the answer was Granted. PostNotificationsPermission is
 * the custom Essentials permission that names that single runtime permission.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android;
using Pelvitix.PellaRel.Infrastructure.Utilities.DependencyService;
using Xamarin.Essentials;
using Permissions = Xamarin.Essentials.Permissions;

namespace Pelvitix.PellaRel.Application.Droid.Services
{
    public class PostNotificationPermissionService : IPostNotificationPermissionService
    {
        public async Task<bool> CheckAndRequestPermissions()
        {
            var existingStatus = await Xamarin.Essentials.Permissions.CheckStatusAsync<PostNotificationsPermission>();
            if (PermissionStatus.Granted == existingStatus)
                return true;

            // RequestAsync shows the system prompt, and Denied or any other status gives false.
            var requestStatus = await Xamarin.Essentials.Permissions.RequestAsync<PostNotificationsPermission>();

            return (requestStatus == PermissionStatus.Granted);
        }


    }
    public class PostNotificationsPermission : Permissions.BasePlatformPermission
    {
        /// <summary>
        /// Each tuple names an Android manifest permission and whether it must be requested at run
        /// time; POST_NOTIFICATIONS is a runtime permission from Android 13.
        /// </summary>
        public override (string androidPermission, bool isRuntime)[] RequiredPermissions =>
            new List<(string androidPermission, bool isRuntime)>
            {
                (Manifest.Permission.PostNotifications, true)
            }.ToArray();
    }
}
