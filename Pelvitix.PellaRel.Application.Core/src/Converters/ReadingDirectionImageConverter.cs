using System.Globalization;

namespace Pelvitix.PellaRel.Application.Core.Converters
{
    /// <summary>
    /// Picks the image of an arrow that points the reading direction's way: the left-to-right image,
    /// or its mirror when a right-to-left language is selected (the bound value is true).
    /// </summary>
    public abstract class ReadingDirectionImageConverter : IValueConverter
    {
        private readonly string _leftToRightImage;
        private readonly string _rightToLeftImage;

        protected ReadingDirectionImageConverter(string leftToRightImage, string rightToLeftImage)
        {
            _leftToRightImage = leftToRightImage;
            _rightToLeftImage = rightToLeftImage;
        }

        /// <summary>
        /// Converts whether a right-to-left language is selected to the arrow's image
        /// </summary>
        /// <param name="value">Whether a right-to-left language is selected</param>
        /// <param name="targetType">Expected output type</param>
        /// <param name="parameter">optional input</param>
        /// <param name="culture">language culture</param>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return ImageSource.FromFile(value is true ? _rightToLeftImage : _leftToRightImage);
        }

        /// <summary>
        /// Converting back is not supported 
        /// </summary>
        /// <exception cref="System.NotImplementedException"></exception>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new System.NotImplementedException();
        }
    }
}
