namespace Pelvitix.PellaRel.Infrastructure.Common.Constants
{
    /// <summary>
    /// Popup log texts; each value is the member's name.
    /// </summary>
    public static class PopupConstant
    {
        public const string PopUpIsClose = "PopUpIsClose";
    }
}
