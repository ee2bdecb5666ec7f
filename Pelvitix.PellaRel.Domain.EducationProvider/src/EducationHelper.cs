/*
 * Fetches education content, turns it into validated models, filters those models, and groups them
 * into categories of articles. GetEducationResponseList resolves IEducationService from the
 * container, subscribes to its observable of raw HTTP results, and completes a Task once with the
 * deserialized, null-free and validated list. FilterByRegion, FilterByDeviceType and
 * FilterByInstallationType each return a new list and leave their input unchanged, so callers can
 * chain them in any order. GetEducationCategories then turns entries whose ContentOutput holds
 * "software" into category headers. Each header gets the "webpage" entries that share a
 * ContentCategory value with it.
 */
namespace Pelvitix.PellaRel.Domain.EducationProvider.Education
{
    using System;
    using System.Linq;
    using System.Net;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using Pelvitix.PellaRel.Infrastructure.Network;
    using Pelvitix.PellaRel.Domain.EducationProvider.Education.Interfaces;
    using Newtonsoft.Json;
    using Model;
    using Serilog;
    using Pelvitix.PellaRel.Infrastructure.Utilities.ApplicationContainer;
    using Infrastructure.Common.Enums;

    /// <summary>
    /// Education Helper
    /// </summary>
    public class EducationHelper : IEducationHelper
    {
        /// <summary>
        /// The getter calls ForContext on Log.Logger on every access, so logging always uses
        /// whatever global logger is configured at that moment.
        /// </summary>
        private static ILogger Logger
        {
            get { return Log.Logger.ForContext("SourceContext", nameof(EducationHelper)); }
        }

        /// <summary>
        /// Get Education List
        /// </summary>
        /// <returns> Education List </returns>
        public Task<List<EducationModel>> GetEducationResponseList(String language)
        {
            // A missing service gives an already completed task whose result is null, not an empty
            // list, so callers must check for null.
            var educationService = ApplicationContainer.Resolve<IEducationService>();
            if (educationService == null)
            {
                Logger.Error("Fetch Education failed as IEducationService was null.");
                return Task.FromResult<List<EducationModel>>(null);
            }

            List<EducationModel> educationModel = null;
            // The completion source turns the observable into a Task, and the first emitted value
            // completes it.
            var completionSource = new TaskCompletionSource<List<EducationModel>>();

            // If the observable errors or completes without a value the returned task completes
            // with null.
            educationService.GetEducationContent(language).Subscribe(educationResponse =>
            {
                // Outcomes of one response: OK with an empty body gives an empty list; OK with
                // JSON gives the filtered list, or an empty list if validation fails; any other
                // status leaves the result null.
                try
                {
                    if (educationResponse.StatusCode == HttpStatusCode.OK)
                    {
                        var jsonString = educationResponse.ResponseContent;
                        educationModel = string.IsNullOrEmpty(jsonString)
                            ? new List<EducationModel>()
                            : FilterOutNullEducationModels(JsonConvert.DeserializeObject<List<EducationModel>>(jsonString));
                        // Validation is all or nothing: if one of ten entries has, say, an empty
                        // Title, all ten are discarded and the result is an empty list.
                        if(!ValidateEducationModels(educationModel)) {
                            educationModel = new List<EducationModel>();
                        }
                    }
                    else
                    {
                        // educationModel stays null here, so the task completes with null rather
                        // than an empty list.
                        Logger.Error("Fetch Education From Azure failed with status code: {StatusCode}", educationResponse.StatusCode);
                    }
                }
                catch (Exception e)
                {
                    // This also covers a body of "null": DeserializeObject returns null, Where
                    // throws ArgumentNullException, and the result becomes an empty list.
                    Logger.Error(e, "Error deserializing JSON content.");
                    educationModel = new List<EducationModel>();
                }
                finally
                {
                    // After this call, the TrySetResult calls in the error and completion handlers
                    // have no effect, so a later completion cannot overwrite the result.
                    completionSource.SetResult(educationModel);
                }
            },
            error =>
            {
                Logger.Error(error, "Fetch Education failed.");
                // An error before any value completes the task with null, which lets callers tell
                // a failed fetch apart from empty content.
                completionSource.TrySetResult(null);
            },
            () => completionSource.TrySetResult(educationModel));

            return completionSource.Task;
        }

        /// <summary>
        /// Filters out null models from the web request
        /// </summary>
        /// <param name="educationModels"> Education models of input </param>
        /// <returns> Filtered models </returns>
        private List<EducationModel> FilterOutNullEducationModels(List<EducationModel> educationModels)
        {
            // Drops null array elements, for example JSON like [{...}, null], which yields one
            // model.
            return educationModels
                .Where(x => x != null)
                .ToList();
        }

        /// <summary>
        /// Validates that all attributes are correct for the education model
        /// </summary>
        /// <param name="educationModels"> Education models of input </param>
        /// <returns> true if valid </returns>
        private bool ValidateEducationModels(List<EducationModel> educationModels)
        {
            // An empty list passes and returns true. The first invalid model stops the loop, and
            // IsValid has already logged the reason.
            foreach (var educationModel in educationModels) {
                if (!EducationModel.IsValid(educationModel)) {
                    return false;
                }
            }
            Logger.Information("Education Model is Valid");
            return true;
        }
        
        /// <summary>
        /// Filters the education content models by the given region/country code.
        /// </summary>
        /// <param name="models"> Education content models </param>
        /// <param name="countryCode"> A two character country code </param>
        /// <returns> Filtered models </returns>
        public List<EducationModel> FilterByRegion(List<EducationModel> models,
                                                     string countryCode)
        {
            Logger.Information("Filtering education content for country code {CountryCode}", countryCode);

            // The code is upper-cased before lookup, so "us" and "US" match the same entry, and a
            // null code throws. An unmapped code returns an empty list instead of the input.
            // Region tags are compared case-sensitively here, unlike in the other two filters.
            if (EducationConstants.Tags.Regions.CountryCodeMappings.TryGetValue(countryCode.ToUpper(), out string[] regionTags))
            {
                return models
                    .Where(model => regionTags.Intersect(model.Tags).Any())
                    .ToList();
            }
            else
            {
                return new List<EducationModel>();
            }
        }
        /// <summary>
        /// Filters the education content models by the given device type.
        /// </summary>
        /// <param name="models"> Education content models </param>
        /// <param name="deviceType"> Device type </param>
        /// <returns> Filtered models </returns>
        public List<EducationModel> FilterByDeviceType(List<EducationModel> models,
                                                         DeviceType deviceType)
        {
            Logger.Information("Filtering education content for device type {DeviceType}", deviceType);
            string[] deviceTags;
            // Each pair of manufacturer cases shares one tag set. Any device type not listed makes
            // the method return an empty list.
            switch (deviceType)
            {
                case DeviceType.Vitatron_ICD:
                case DeviceType.Boston_Scientific_ICD:
                    deviceTags = EducationConstants.Tags.Products.ICD;
                    break;

                case DeviceType.Vitatron_PACEMAKER:
                case DeviceType.Boston_Scientific_PACEMAKER:
                    deviceTags = EducationConstants.Tags.Products.Pacemaker;
                    break;

                case DeviceType.Boston_Scientific_LINQII:
                    deviceTags = EducationConstants.Tags.Products.LinqII;
                    break;

                case DeviceType.BOSTON_SCIENTIFIC_CRT:
                    deviceTags = EducationConstants.Tags.Products.CRT;
                    break;

                default:
                    return new List<EducationModel>();
            }

            // A model is kept if at least one of its tags equals a device tag, ignoring case.
            return models
                .Where(model => model.Tags.Intersect(deviceTags, StringComparer.InvariantCultureIgnoreCase).Any())
                .ToList();
        }

        /// <summary>
        /// Filters the education content models by the given installation type.
        /// </summary>
        /// <param name="models"> Education content models </param>
        /// <param name="installationTypes"> Installation types </param>
        /// <returns> Filtered models </returns>
        public List<EducationModel> FilterByInstallationType(List<EducationModel> models,
                                                               List<string> installationTypes)
        {
            // Only the first installation type is logged. An empty list logs null and matches no
            // model, so the result is empty.
            Logger.Information("Filtering education content for installation type {InstallType}", installationTypes.FirstOrDefault());

            return models
                .Where(model => model.Tags.Intersect(installationTypes, StringComparer.InvariantCultureIgnoreCase).Any())
                .ToList();
        }

        /// <summary>
        /// An entry's ContentOutput must contain exactly "software" or "webpage", with
        /// case-sensitive list matching. The input is not validated here, so an entry carrying both
        /// values would act as both a category and an article.
        /// </summary>
        public List<CategoryModel> GetEducationCategories(List<EducationModel> jsonEntries)
        {
            var educationEntries = new List<CategoryModel>();
            var swEducationModels = jsonEntries.Where(x => x.ContentOutput.Contains("software")).ToList();
            var webEducationModels = jsonEntries.Where(x => x.ContentOutput.Contains("webpage")).ToList();

            foreach (EducationModel swModel in swEducationModels)
            {
                var category = new CategoryModel();
                category.Title = swModel.Title;
                category.ThumbnailUrl = swModel.ThumbnailUrl;
                category.Description = swModel.Description;     
                category.ArticleList = GetEducationArticles(webEducationModels, swModel.ContentCategory);

                // A category with no matching article is dropped. For example, a "software" entry
                // with ContentCategory ["heart"] is left out if no "webpage" entry lists "heart".
                if (category.ArticleList != null && category.ArticleList.Count > 0)
                {
                    educationEntries.Add(category);
                }
                
            }
            return educationEntries;
        }

        /// <summary>
        /// Only Title, ThumbnailUrl, Description and ContentPath are copied across. An article
        /// whose categories match more than one header appears under each of those headers.
        /// </summary>
        private List<ArticleModel> GetEducationArticles(List<EducationModel> articles, List<string> contentCategoryList)
        {
            var educationModel = new List<ArticleModel>();
            foreach (EducationModel article in articles)
            {
                if (CheckArticlesForCategory(article.ContentCategory, contentCategoryList))
                {
                    var articleModel = new ArticleModel();
                    articleModel.Title = article.Title;
                    articleModel.ThumbnailUrl = article.ThumbnailUrl;
                    articleModel.Description = article.Description;
                    articleModel.ContentPath = article.ContentPath;
                    educationModel.Add(articleModel);
                }
            }
            return educationModel;
        }

        private Boolean CheckArticlesForCategory(List<string> articleCategoryList, List<string> contentCategoryList)
        {
            // Returns true when the two lists share at least one value, compared case-sensitively:
            // for example, ["a","b"] against ["b"] gives true, and an empty article list gives
            // false.
            return articleCategoryList.Any(contentCategory => contentCategoryList.Contains(contentCategory));
        }
    }
}
