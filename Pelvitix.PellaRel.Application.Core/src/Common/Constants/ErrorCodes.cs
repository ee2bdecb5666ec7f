namespace Pelvitix.PellaRel.Infrastructure.Common.Constants
{
    /// <summary>
    /// Error codes that the domain services return in place of a value.
    /// </summary>
    public enum ErrorCodes
    {
        /// <summary>
        /// There is no entry to fetch (no next or previous journal entry).
        /// </summary>
        FetchEntryFailed = -1,
    }
}
