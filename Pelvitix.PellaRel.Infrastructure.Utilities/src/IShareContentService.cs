namespace Pelvitix.PellaRel.Infrastructure.Utilities.DependencyService
{
    /// <summary>
    /// Shows the native share sheet; the result tells whether it was shown.
    /// </summary>
    public interface IShareContentService
    {
        /// <summary>
        /// Launches the Native share dialog
        /// </summary>
        /// <param name="text">Text</param>
        /// <returns>bool</returns>
        bool ShareContent(string text);
    }
}
