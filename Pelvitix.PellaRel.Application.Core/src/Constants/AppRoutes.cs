namespace Pelvitix.PellaRel.Application.Core
{
    /// <summary>
    /// Help documents a page sheet opens; each value is the member's name.
    /// </summary>
    public static class AppRoutes
    {
        public const string HelpPageSheet = "HelpPageSheet";
    }
}
