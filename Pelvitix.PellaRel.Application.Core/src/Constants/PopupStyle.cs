namespace Pelvitix.PellaRel.Application.Core
{
    /// <summary>
    /// Keys of the colours and styles that the page sheets take from the app's resources; each value
    /// is the member's name.
    /// </summary>
    public static class PopupStyle
    {
        public const string DependencyColor = nameof(DependencyColor);
        public const string SuccessColor = nameof(SuccessColor);
        public const string PageSheetTitleStyle = nameof(PageSheetTitleStyle);
    }
}
