using Android.Graphics;

namespace Pelvitix.PellaRel.Application.Droid.Renderers
{
    /// <summary>
    /// Annotation class for Hba1c Nivo
    /// </summary>
    public  class Annotation
    {
        /// <summary>
        /// Gets or sets the point.
        /// </summary>
        /// <value>
        /// The point.
        /// </value>
        public PointF Point { get; set; }
        /// <summary>
        /// Gets or sets the draw point.
        /// </summary>
        /// <value>
        /// The draw point.
        /// </value>
        public PointF DrawPoint { get; set; }
        /// <summary>
        /// Gets or sets the position.
        /// </summary>
        /// <value>
        /// The position.
        /// </value>
        public AnnotationTextPosition Position { get; set; }
        /// <summary>
        /// Gets or sets the text.
        /// </summary>
        /// <value>
        /// The text.
        /// </value>
        public string Text { get; set; }
        /// <summary>
        /// Gets or sets the color of the text.
        /// </summary>
        /// <value>
        /// The color of the text.
        /// </value>
        public Color TextColor { get; set; }
        /// <summary>
        /// Gets or sets the color of the background.
        /// </summary>
        /// <value>
        /// The color of the background.
        /// </value>
        public Color BackgroundColor { get; set; }
        /// <summary>
        /// Gets or sets the text alignment.
        /// </summary>
        /// <value>
        /// The text alignment.
        /// </value>
        public Paint.Align TextAlignment { get; set; }
        /// <summary>
        /// Set value if it is variance  
        /// </summary>
        public bool IsVariance { get; set; }
        /// <summary>
        /// Gets or sets the variance text array.
        /// </summary>
        /// <value>
        /// The variance text array.
        /// </value>
        public string[] VarienceTextArray { get; set; }
    }
}
