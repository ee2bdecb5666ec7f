namespace Pelvitix.PellaRel.Application.Core
{
    /// <summary>
    /// Preference keys.
    /// </summary>
    public static class PreferenceConstants
    {
        /// <summary>
        /// The key App.xaml.cs names for the saved navigation stack (NAVIGATION_STACK).
        /// </summary>
        public const string NavigationStackKey = "navigation_stack";
    }
}
