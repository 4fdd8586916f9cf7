/*
 * Holds either a success value or an error value, and IsSuccessResult records which constructor
 * built it; the other value keeps its type's default.
 */
namespace Dranovex.Mobile.Domain
{
    public class Result<TSuccess, TError>
    {
        public Result(TSuccess successValue)
        {
            SuccessValue = successValue;
            IsSuccessResult = true;
        }

        /// <summary>
        /// Choosing this constructor marks the result as failed even when errorValue is null.
        /// </summary>
        public Result(TError errorValue)
        {
            ErrorValue = errorValue;
            IsSuccessResult = false;
        }

        public bool IsSuccessResult { get; }
        public TSuccess SuccessValue { get; }
        public TError ErrorValue { get; }
    }
}
