/*
 * One JSON Web Key with properties mirroring the standard members: N and E hold an RSA modulus and
 * exponent, and X5c holds a certificate chain.
 */
using System.Collections.Generic;

namespace Dranovex.Api.Shared.Models.Auth {
    public class JsonWebKeySetValueDto {
        public string Alg { get; set; }
        public string Kty { get; set; }
        public string Use { get; set; }
        public string Kid { get; set; }
        public string N { get; set; }
        public string E { get; set; }
        public IList<string> X5c { get; set; }
    }
}
