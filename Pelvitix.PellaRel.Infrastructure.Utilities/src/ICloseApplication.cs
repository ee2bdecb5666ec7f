namespace Pelvitix.PellaRel.Infrastructure.Utilities.DependencyService
{
    /// <summary>
    /// Platform hook that ends the running app process.
    /// </summary>
    public interface ICloseApplication
    {
        /// <summary>
        /// This method will close the application
        /// </summary>
        void closeApplication();
    }
}
