/*
 * Three states; NotStarted is 0, so it is the default for an unset field.
 */
namespace Pelvitix.PellaRel.Application.Core.Services.ApplicationService
{
    public enum LoadingServiceState
    {
        NotStarted,
        Completed,
        Running
    }
}
