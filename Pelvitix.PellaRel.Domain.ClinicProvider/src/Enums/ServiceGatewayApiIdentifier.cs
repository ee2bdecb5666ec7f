/*
 * Identifies service-gateway API calls; its single member has the value zero.
 */
namespace Pelvitix.PellaRel.Domain.ClinicProvider.TormeVia.Enums
{
    public enum ServiceGatewayApiIdentifier
    {
        GetAllowedListDevices = 0
    }
}
