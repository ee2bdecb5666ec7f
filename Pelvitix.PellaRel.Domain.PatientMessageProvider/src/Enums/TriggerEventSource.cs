/*
 * Lists the app events that are passed along when messages are refreshed from the cloud.
 */
namespace Pelvitix.PellaRel.Domain.PatientMessageProvider.PatientMessaging.Enums
{
    public enum TriggerEventSource
    {
        AppMovedToForeground,
        NavigateToMessageTile,
        LanguageChange,
        AppIsInBackground
    }
}
