namespace Pelvitix.PellaRel.Application.Core.Views.PopUp.Helpers
{
    /// <summary>
    /// Style keys of popup buttons; each value is the member's name.
    /// </summary>
    public static class StyleIdConstants
    {
        public const string PositiveButtonStyle = "PositiveButtonStyle";

        public const string RetryNetworkButtonStyle = "RetryNetworkButtonStyle";
    }
}
