namespace Pelvitix.PellaRel.Application.Core
{
    /// <summary>
    /// Translation keys of graph date formats; each value is the member's name.
    /// </summary>
    public static class LocaleKeys
    {
        public const string Plot_GraphDateFormat = "Plot_GraphDateFormat";

        public const string Plot_GraphDateFormatForSameMonth = "Plot_GraphDateFormatForSameMonth";
    }
}
