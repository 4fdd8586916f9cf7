/*
 * Holds either a success value or an error value, with IsSuccessResult recording which constructor
 * ran; all three properties can still be set afterwards.
 */
namespace Dranovex.Api.Client.Result
{
    public class Result<TSuccess, TError>
    {
        public Result(TSuccess successValue)
        {
            IsSuccessResult = true;
            SuccessValue = successValue;
        }

        public Result(TError errorValue)
        {
            IsSuccessResult = false;
            ErrorValue = errorValue;
        }

        public bool IsSuccessResult { get; set; }
        public TSuccess SuccessValue { get; set; }
        public TError ErrorValue { get; set; }
    }
}
