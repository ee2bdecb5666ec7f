using System.Collections.Generic;

namespace Pelvitix.PellaRel.Domain.EducationProvider.Education.Model
{
    /// <summary>
    /// Represents the model for all categories and articles assigned to the category
    /// </summary>
    public class CategoryModel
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
        /// Gets or sets article list.
        /// </summary>
        /// <value> The article list. </value>
        public List<ArticleModel> ArticleList { get; set; }
    }
}
