namespace Pelvitix.PellaRel.Application.Core
{
    /// <summary>
    /// Colour keys used by popups; each value is the member's name.
    /// </summary>
    public static class PopUpColorCodes
    {
        public const string OceanBlue300 = "OceanBlue300";

        public const string OceanCyan500 = "OceanCyan500";

        public const string StatusOrange = "StatusOrange";
    }
}
