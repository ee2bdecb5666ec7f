namespace Pelvitix.PellaRel.UIControls.Images.Common
{
    /// <summary>
    /// Image icon keys; each value is the member's name.
    /// </summary>
    public static class ImageIconConstants
    {
        public const string NoNetwork = "NoNetwork";

        public const string Warning = "Warning";
    }
}
