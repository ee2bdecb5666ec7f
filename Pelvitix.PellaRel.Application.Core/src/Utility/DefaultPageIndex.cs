namespace Pelvitix.PellaRel.Core.Utility;

/// <summary>
/// The help documents that the help page sheet opens by default for a screen.
/// </summary>
public static class DefaultPageIndex
{
    public const string SignUpSignInPage = nameof(SignUpSignInPage);
}
