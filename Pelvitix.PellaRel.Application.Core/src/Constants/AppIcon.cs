namespace Pelvitix.PellaRel.Application.Core
{
    /// <summary>
    /// Icons that the page sheets show; each value is the member's name.
    /// </summary>
    public static class AppIcon
    {
        public const string Warning = nameof(Warning);
        public const string Calendar = nameof(Calendar);
    }
}
