namespace Pelvitix.PellaRel.Domain.EducationProvider.Education.Interfaces
{
    using System;
    using Pelvitix.PellaRel.Infrastructure.Network;

    /// <summary>
    /// Service for Content Entries
    /// </summary>
    public interface IEducationService
    {
        /// <summary>
        /// Gets Education content with a given language
        /// </summary>
        /// <param name="language"> The language to request Education content for. </param>
        /// <returns> Education content. </returns>
        IObservable<ApiRawResult> GetEducationContent(String language);
    }
}
