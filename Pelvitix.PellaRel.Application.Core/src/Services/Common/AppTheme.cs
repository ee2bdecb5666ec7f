namespace Pelvitix.PellaRel.Application.Core.Services.Common
{
    /// <summary>
    /// The themes a popup button takes (named where the button is made).
    /// </summary>
    public static class AppTheme
    {
        public const string Primary = nameof(Primary);
        public const string Light = nameof(Light);
    }
}
