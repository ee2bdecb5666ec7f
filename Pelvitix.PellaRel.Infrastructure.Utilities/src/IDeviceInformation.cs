/*
 * Read-only platform values: a unique device identifier, the model number and an external folder
 * path.
 */
namespace Pelvitix.PellaRel.Infrastructure.Utilities.DependencyService
{
    public interface IDeviceInformation
    {
        string UniqueDeviceIdentifier { get; }
        string ModelNumber { get; }
        string ExternalFolder { get; }
    }
}
