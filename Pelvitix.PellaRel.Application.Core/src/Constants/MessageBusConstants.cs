namespace Pelvitix.PellaRel.Application.Core
{
    /// <summary>
    /// Message names on the app's message bus; each value is the member's name.
    /// </summary>
    public static class MessageBusConstants
    {
        public const string DeeplinkMessageType = "DeeplinkMessageType";

        public const string TransitionToPage = "TransitionToPage";

        public const string UpdateBackgroundMessage = "UpdateBackgroundMessage";
    }
}
