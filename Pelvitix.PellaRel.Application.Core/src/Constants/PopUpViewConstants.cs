namespace Pelvitix.PellaRel.Application.Core
{
    /// <summary>
    /// Popup image keys; each value is the member's name.
    /// </summary>
    public static class PopUpViewConstants
    {
        public const string AlertErrorType = "AlertErrorType";

        public const string AlertInfoType = "AlertInfoType";
    }
}
