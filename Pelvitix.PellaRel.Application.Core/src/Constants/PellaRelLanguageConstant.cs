namespace Pelvitix.PellaRel.Application.Core
{
    /// <summary>
    /// Translation keys; each value is the member's name.
    /// </summary>
    public static class PellaRelLanguageConstant
    {
        public const string TERMS_OF_USE_I_AGREE = "TERMS_OF_USE_I_AGREE";
    }
}
