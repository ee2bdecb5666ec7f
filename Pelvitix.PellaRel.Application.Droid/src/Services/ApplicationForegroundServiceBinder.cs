/*
 * Binder handed out on bind, carrying the service instance so that a connection in the same
 * process can reach it directly through GetService.
 */
using Android.OS;

namespace Pelvitix.PellaRel.Application.Droid.Services
{
    public class ApplicationForegroundServiceBinder : Binder
    {
        private readonly ApplicationForegroundService service;

        public ApplicationForegroundServiceBinder(ApplicationForegroundService service)
        {
            this.service = service;
        }

        public ApplicationForegroundService GetService()
        {
            return service;
        }
    }
}
