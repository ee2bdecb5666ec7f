/*
 * Shared error text for a required network service that is absent.
 */
namespace Pelvitix.PellaRel.Domain.ClinicProvider.Constants
{
    public static class ApiErrorMessage
    {
        public const string NetworkServiceNullErrorMessage = "The network service is required.";
    }
}
