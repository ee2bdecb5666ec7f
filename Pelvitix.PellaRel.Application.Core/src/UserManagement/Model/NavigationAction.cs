namespace Pelvitix.PellaRel.Domain.UserManagement.Model
{
    /// <summary>
    /// Where the app goes after the loading evaluation.
    /// </summary>
    public enum NavigationAction
    {
        None,
        Unknown,
        Idle,
        Welcome,
        Onboarding,
        CheckMyEmail,
        SplashScreen,
        SignUpInProgress,
        PendingSignUp,
        TermsOfUse,
        Privacy,
        UserDeletedAccount,
        LoggedOut,
        RestoreScreen,
    }
}
