namespace Pelvitix.PellaRel.Application.Core
{
    /// <summary>
    /// Link keys of the location permission popup; each value is the member's name.
    /// </summary>
    public static class DomainConstants
    {
        public const string PermissionTextAppSettingsLink = "PermissionTextAppSettingsLink";

        public const string ShowHowInAppLocationTextSettingLink = "ShowHowInAppLocationTextSettingLink";
    }
}
