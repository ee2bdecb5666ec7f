namespace Pelvitix.PellaRel.Domain.EducationProvider.Education.Interfaces
{
    using Pelvitix.PellaRel.Domain.EducationProvider.Education.Model;
    using Pelvitix.PellaRel.Infrastructure.Common.Enums;

    using System.Collections.Generic;
    using System.Threading.Tasks;

    /// <summary>
    /// Interface for the Education Functions
    /// </summary>
    public interface IEducationHelper
    {
        /// <summary>
        /// Get Education List
        /// </summary>
        /// <returns> Education List </returns>
        Task<List<EducationModel>> GetEducationResponseList(string language);

        /// <summary>
        /// Filters out the education header models by the given region/country code
        /// </summary>
        /// <param name="models"> Education header models </param>
        /// <param name="countryCode"> Selected country code </param>
        /// <returns> Filtered models </returns>
        List<EducationModel> FilterByRegion(List<EducationModel> models, string countryCode);

        /// <summary>
        /// Filters the education content models by the given device type.
        /// </summary>
        /// <param name="models"> Education content models </param>
        /// <param name="deviceType"> Device type </param>
        /// <returns> Filtered models </returns>
        List<EducationModel> FilterByDeviceType(List<EducationModel> models,
                                                          DeviceType deviceType);

        /// <summary>
        /// Filters the education content models by the given installation type.
        /// </summary>
        /// <param name="models"> Education content models </param>
        /// <param name="installationTypes"> Installation types </param>
        /// <returns> Filtered models </returns>
        List<EducationModel> FilterByInstallationType(List<EducationModel> models,
                                                                 List<string> installationTypes);

        /// <summary>
        /// Get all Education Category and Article Entries based on the Json File
        /// </summary>
        /// <returns>Education Category list</returns>
        List<CategoryModel> GetEducationCategories(List<EducationModel> jsonEntries);
    }
}
