namespace Pelvitix.PellaRel.Application.Common.Constants
{
    /// <summary>
    /// Logging contexts; each value is the member's name.
    /// </summary>
    public static class ApplicationLoggingConstants
    {
        public const string MESSAGES = "MESSAGES";
    }
}
