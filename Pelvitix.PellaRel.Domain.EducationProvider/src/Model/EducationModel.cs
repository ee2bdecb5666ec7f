namespace Pelvitix.PellaRel.Domain.EducationProvider.Education.Model
{
    using System;
    using Newtonsoft.Json;
    using Serilog;
    using System.Collections.Generic;
    using Pelvitix.PellaRel.Infrastructure.Utilities.ApplicationContainer;
    using Pelvitix.PellaRel.Domain.EducationProvider.Education.Interfaces;

    /// <summary>
    /// Education Entry that displays the details of content entry
    /// </summary>
    public class EducationModel
    {
        private static ILogger v_Logger => Log.Logger.ForContext("SourceContext", nameof(EducationHelper));

        /// <summary>
        /// Gets or sets title.
        /// </summary>
        /// <value> The title. </value>
        [JsonRequired]
        public string Title { get; set; }

        /// <summary>
        /// Gets or sets title thumbnail.
        /// </summary>
        /// <value> The Thumbnail Url. </value>
        [JsonRequired]
        public string ThumbnailUrl { get; set; }

        /// <summary>
        /// Gets or sets content output.
        /// </summary>
        /// <value> The content output. </value>
        [JsonRequired]
        public List<string> ContentOutput { get; set; }

        /// <summary>
        /// Gets or sets content category.
        /// </summary>
        /// <value> The content Category. </value>
        [JsonRequired]
        public List<string> ContentCategory { get; set; }

        /// <summary>
        /// Gets or sets tags.
        /// </summary>
        /// <value> The Tags. </value>
        [JsonRequired]
        public List<string> Tags { get; set; }

        /// <summary>
        /// Gets or sets content path.
        /// </summary>
        /// <value> The content path. </value>
        [JsonRequired]
        public string ContentPath { get; set; }
        /// <summary>
        /// Gets or sets description.
        /// </summary>
        /// <value> The description. </value>
        [JsonRequired]
        public string Description { get; set; }

        /// <summary>
        /// Ensures the content is valid for the Education entry
        /// </summary>
        /// <returns>true if model state is ok, false otherwise</returns>
        internal static bool IsValid(EducationModel model)
        {   
            if (model == null) {
                v_Logger.Error("EducationModel.Validate() called on null object");
                return false;
            }

            if (string.IsNullOrEmpty(model.Title)) {
                v_Logger.Error("Education content missing Title");
                return false;
            }

            if (string.IsNullOrEmpty(model.ThumbnailUrl) || !model.ThumbnailUrl.StartsWith("http", StringComparison.InvariantCulture)) {
                v_Logger.Error("Education content {Title} has invalid ThumbnailUrl: {ThumbnailUrl}", model.Title, model.ThumbnailUrl);
                return false;
            }

            // Exactly one output value is allowed. A null ContentOutput list would throw here
            // rather than return false; the same applies to ContentCategory and Tags below.
            switch (model.ContentOutput.Count) {
                case 0:
                    v_Logger.Error("Education content {Title} has no ContentOutput", model.Title);
                    return false;

                case 1:
                    var output = model.ContentOutput[0];
                    if (string.IsNullOrEmpty(output)
                        || (output != "software" && output != "webpage")) {
                        v_Logger.Error("Education content {Title} has invalid ContentOutput: {ContentOutput}", model.Title, output);
                        return false;
                    }

                    break;

                default:
                    v_Logger.Error("Education content {Title} has multiple ContentOutput values.", model.Title);
                    return false;
            }

            if (model.ContentCategory.Count == 0) {
                v_Logger.Error("Education content {Title} has no ContentCategory", model.Title);
                return false;
            }

            if (model.Tags.Count == 0) {
                v_Logger.Error("Education content {Title} has no Tags", model.Title);
                return false;
            }

            // ContentPath follows the same http prefix rule as ThumbnailUrl because it is handed
            // on as the article link.
            if (string.IsNullOrEmpty(model.ContentPath) || !model.ContentPath.StartsWith("http", StringComparison.InvariantCulture)) {
                v_Logger.Error("Education content {Title} has invalid ContentPath: {ContentPath}", model.Title, model.ContentPath);
                return false;
            }

            if (string.IsNullOrEmpty(model.Description)) {
                v_Logger.Error("Education content missing Description");
                return false;
            }

            return true;
        }
    }
}
