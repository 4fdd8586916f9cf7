/*
 * Immutable pair of client type and version, which BaseApiClient sends as request headers.
 */
using Dranovex.Models.Ops;

namespace Dranovex.Api.Client
{
    public class ClientInformation
    {
        public ClientInformation(ClientType type, string version)
        {
            ClientType = type;
            ClientVersion = version;
        }

        public ClientType ClientType { get; }
        public string ClientVersion { get; }
    }
}
