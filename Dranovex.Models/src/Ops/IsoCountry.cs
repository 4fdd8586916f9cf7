/*
 * Holds three settable country code strings, with no validation or logic.
 */
using NodaTime;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Dranovex.Models.Ops
{
    public class IsoCountry
    {
        public string Number { get; set; }

        public string IsoCode3 { get; set; }

        public string IsoCode2 { get; set; }

        /// <summary>
        /// Leaves all three codes null until they are set.
        /// </summary>
        public IsoCountry() { }
    }
}
