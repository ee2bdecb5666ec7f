namespace Pelvitix.PellaRel.Application.Core
{
    /// <summary>
    /// Culture codes; each value is the member's name.
    /// </summary>
    public static class CultureCodes
    {
        public const string UKRAINIAN_CYRILLIC_TRANSLATION = "UKRAINIAN_CYRILLIC_TRANSLATION";
    }
}
