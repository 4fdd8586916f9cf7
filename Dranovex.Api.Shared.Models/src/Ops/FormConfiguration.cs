/*
 * Form definition: field entries as a raw JSON array plus a description.
 */
using Newtonsoft.Json.Linq;

namespace Dranovex.Api.Shared.Models.Ops
{
    public class FormConfiguration
    {
        public JArray Fields { get; set; }

        public string Description { get; set; }
    }
}
