namespace Pelvitix.PellaRel.Domain.UserManagement.UserManagementConstants
{
    /// <summary>
    /// User management keys; each value is the member's name.
    /// </summary>
    public static class Constants
    {
        /// <summary>
        /// Secure storage key of the "remain logged in" choice.
        /// </summary>
        public const string IsRemainloggedInUser = "IsRemainloggedInUser";
    }
}
