/*
 * A JSON Web Key Set; the Keys list holds one entry per published key.
 */
using System.Collections.Generic;

namespace Dranovex.Api.Shared.Models.Auth {
    public class JsonWebKeySetDto {
        public IList<JsonWebKeySetValueDto> Keys { get; set; }
    }
}
