namespace Pelvitix.PellaRel.Application.Common.Constants
{
    /// <summary>
    /// Text keys; each value is the member's name.
    /// </summary>
    public static class ApplicationConstants
    {
        public const string LblCancel = "LblCancel";
    }
}
