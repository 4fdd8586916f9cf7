/*
 * Pairs a success-only result with a flag recording whether it came from online data.
 */
namespace Dranovex.Mobile.Domain
{
    public class QueryResult<TSuccess> : Result<TSuccess, object>
    {
        public QueryResult(TSuccess successValue, bool online) : base(successValue)
        {
            IsOnlineResult = online;
        }

        public bool IsOnlineResult { get; }
    }
}
