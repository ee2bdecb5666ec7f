namespace Pelvitix.PellaRel.Domain.EducationProvider.Education.Model
{

    /// <summary>
    /// Represents an article information for GRID
    /// </summary>
    public class ArticleModel
    {
        /// <summary>
        /// Gets or sets title.
        /// </summary>
        /// <value> The title. </value>
        public string Title { get; set; }
        /// <summary>
        /// Gets or sets title thumbnail.
        /// </summary>
        /// <value> The Thumbnail Url. </value>
        public string ThumbnailUrl { get; set; }
        /// <summary>
        /// Gets or sets description.
        /// </summary>
        /// <value> The description. </value>
        public string Description { get; set; }
        /// <summary>
        /// Gets or sets content path.
        /// </summary>
        /// <value> The content path. </value>
        public string ContentPath { get; set; }
    }
}
