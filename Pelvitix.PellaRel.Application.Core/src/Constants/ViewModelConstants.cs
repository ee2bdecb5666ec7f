namespace Pelvitix.PellaRel.Application.Core
{
    /// <summary>
    /// A log property name and a navigation parameter; each value is the member's name.
    /// </summary>
    public static class ViewModelConstants
    {
        public const string HelpPageSheetViewModel = "HelpPageSheetViewModel";

        public const string VariableComponentView = "VariableComponentView";
    }
}
