/*
 * Holds one settable flag recording whether push registration happened during this launch.
 */
namespace Pelvitix.PellaRel.Infrastructure.Utilities.DependencyService
{
    public interface IPushRegsiteredThisLaunchHelper
    {
        bool PushRegsiteredThisLaunch { get;set; }
    }
}
