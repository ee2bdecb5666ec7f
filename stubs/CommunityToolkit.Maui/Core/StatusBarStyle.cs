// Stand-in for CommunityToolkit.Maui: the status bar style that StatusBarBehavior keeps.
namespace CommunityToolkit.Maui.Core
{
    /// <summary>
    /// How the status bar's text and icons are drawn. Only the member the app names is declared;
    /// 0 is the unset value.
    /// </summary>
    public enum StatusBarStyle
    {
        /// <summary>Dark text and icons, for a light status bar.</summary>
        DarkContent = 1,
    }
}
