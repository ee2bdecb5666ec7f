/*
 * Wraps one response string; Response gets and sets its backing field with no checks, and it stays
 * null until set.
 */
namespace Pelvitix.PellaRel.Domain.ClinicProvider.TormeVia.Response
{
    public class WhiteListResponse
    {
        string WhiteListResponses;
        public string Response
        {
            get { return WhiteListResponses; }
            set { WhiteListResponses = value; }
        }
    }
}
