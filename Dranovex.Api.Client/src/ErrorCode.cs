namespace Dranovex.Api.Client
{
    /// <summary>
    /// Error codes the client itself puts in an ErrorMessageDto when it answers without asking
    /// the service, e.g. a token authentication with no token.
    /// </summary>
    public enum ErrorCode
    {
        Unauthorized = 401
    }
}
