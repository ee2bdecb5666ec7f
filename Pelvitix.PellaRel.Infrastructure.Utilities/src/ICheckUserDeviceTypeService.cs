/*
 * Platform contract returning a nullable device-type check and the CPU architecture as an integer.
 */
namespace Pelvitix.PellaRel.Infrastructure.Utilities.DependencyService
{
    public interface ICheckUserDeviceTypeService
    {
        bool? CheckUserDeviceType();
        int CheckCPUArchitecture();
    }
}
