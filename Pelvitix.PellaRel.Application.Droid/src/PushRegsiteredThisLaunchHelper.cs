/*
 * Exposes the application object's PushRegisteredThisLaunch flag through the helper interface.
 * While no application instance exists, reads give false and writes are dropped.
 */
using Pelvitix.PellaRel.Infrastructure.Utilities.DependencyService;

namespace Pelvitix.PellaRel.Application.Droid
{
    public class PushRegsiteredThisLaunchHelper : IPushRegsiteredThisLaunchHelper
    {
        public bool PushRegsiteredThisLaunch { get => PelvitixApplicationAndroid.Instance != null && PelvitixApplicationAndroid.Instance.PushRegisteredThisLaunch; set { if (PelvitixApplicationAndroid.Instance != null) { PelvitixApplicationAndroid.Instance.PushRegisteredThisLaunch = value; } } }
    }
}
