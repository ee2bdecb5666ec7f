/*
 * Wraps one request string; Request reads and writes its backing field unchecked, and it stays
 * null until set.
 */
namespace Pelvitix.PellaRel.Domain.ClinicProvider.TormeVia.Request
{
    public class WhiteListRequest
    {
        string WhiteListRequests;
        public string Request
        {
            get { return WhiteListRequests; }
            set { WhiteListRequests = value; }
        }
    }
}
