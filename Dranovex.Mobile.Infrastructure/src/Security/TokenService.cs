using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Newtonsoft.Json.Linq;

namespace Dranovex.Mobile.Infrastructure.Security
{
    public interface ITokenService
    {
        IDictionary<string, string> Decode(string token);
    }

    /// <summary>
    /// Reads the claims of a JWT's payload; a claim that is an object or array keeps its JSON text.
    /// The signature is the server's to check.
    /// </summary>
    public class TokenService : ITokenService
    {
        public IDictionary<string, string> Decode(string token)
        {
            var parts = token?.Split('.');
            if (parts == null || parts.Length < 2)
                throw new ArgumentException("Not a JWT.", nameof(token));

            var payload = parts[1].Replace('-', '+').Replace('_', '/');
            payload = payload.PadRight(payload.Length + (4 - payload.Length % 4) % 4, '=');
            var claims = JObject.Parse(Encoding.UTF8.GetString(Convert.FromBase64String(payload)));
            return claims.Properties().ToDictionary(p => p.Name,
                p => p.Value.Type == JTokenType.Object || p.Value.Type == JTokenType.Array
                    ? p.Value.ToString(Newtonsoft.Json.Formatting.None)
                    : p.Value.ToString());
        }
    }
}
