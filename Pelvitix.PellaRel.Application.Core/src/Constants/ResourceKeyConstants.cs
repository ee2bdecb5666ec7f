namespace Pelvitix.PellaRel.Application.Core
{
    /// <summary>
    /// Translation (plural) keys; each value is the member's name.
    /// </summary>
    public static class ResourceKeyConstants
    {
        public const string CareLinkUnavailableTime = "CareLinkUnavailableTime";
    }
}
