namespace Pelvitix.PellaRel.Application.Core.Views
{
    /// <summary>
    /// Screen definition class to store the device screen dimensions.
    /// </summary>
    public static class ScreenDimensions
    {
        /// <summary>
        /// Variable for storing the device screen height.
        /// </summary>
        private static double _height = 0;

        /// <summary>
        /// Variable for storing the device screen width.
        /// </summary>
        private static double _width = 0;

        /// <summary>
        /// Gets or sets the device screen height.
        /// </summary>
        public static double Height { get => _height; set => _height = value; }

        /// <summary>
        /// Gets or sets the device screen width.
        /// </summary>
        public static double Width { get => _width; set => _width = value; }
    }
}
