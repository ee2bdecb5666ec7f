namespace Pelvitix.PellaRel.Infrastructure.Common.Enums
{
    /// <summary>
    /// Named font sizes; each value is the size in points, as the calendar uses it for FontSize.
    /// </summary>
    public enum NamedSize
    {
        Medium = 17,
        Large = 22,
    }
}
