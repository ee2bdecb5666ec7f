// Stand-in for CommunityToolkit.Maui: only the members the app calls.
namespace CommunityToolkit.Maui.Core.Extensions;

/// <summary>
/// A colour with one of its components replaced.
/// </summary>
public static class ColorConversionExtensions
{
    public static Color WithRed(this Color color, double red) => new Color((float)red, color.Green, color.Blue, color.Alpha);

    public static Color WithGreen(this Color color, double green) => new Color(color.Red, (float)green, color.Blue, color.Alpha);

    public static Color WithBlue(this Color color, double blue) => new Color(color.Red, color.Green, (float)blue, color.Alpha);
}
