/*
 * Holds a one-based page number and a page size, with the constructor keeping both in range.
 */
namespace Pelvitix.PellaRel.Domain.PatientMessageProvider.PatientMessaging.Model
{
    public class PaginationFilter
    {
        private const int MaxPageSize = 100;

        public PaginationFilter()
        {
            PageNumber = 1;
            PageSize = 10;
        }

        /// <summary>
        /// Page numbers below 1 become 1. Sizes above 100 become 100, and sizes below 1 fall back
        /// to 10, so (0, 500) gives page 1 of 100. The property setters skip these limits.
        /// </summary>
        public PaginationFilter(int pageNumber, int pageSize)
        {
            PageNumber = pageNumber < 1 ? 1 : pageNumber;
            if (pageSize > MaxPageSize)
            {
                PageSize = MaxPageSize;
                return;
            }

            if (pageSize < 1)
            {
                PageSize = 10;
                return;
            }

            PageSize = pageSize;
        }

        public int PageNumber { get; set; }

        public int PageSize { get; set; }
    }
}
