namespace Pelvitix.PellaRel.Infrastructure.Platform.PlatformServices.ConnectionStatusConfigs
{
    /// <summary>
    /// The help files that the connection status opens.
    /// </summary>
    public static class PellaRelHelpFile
    {
        public const string CompleteTransmission = nameof(CompleteTransmission);
    }
}
