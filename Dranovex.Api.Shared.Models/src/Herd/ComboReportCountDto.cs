/*
 * Holds one counted result of a combo report. It implements IComboReportResultDto so it can sit in
 * ComboReportDto.Results.
 */
using Dranovex.Models.Herd;
using Dranovex.Api.Shared.Extensions;
using System.Collections.Generic;
using Newtonsoft.Json;
using Dranovex.Api.Shared.Models.Reporting;

namespace Dranovex.Api.Shared.Models.Herd
{
    /// <summary>
    /// Null properties such as Tags or Conditions are left out of the Newtonsoft JSON output.
    /// </summary>
    [JsonObject(ItemNullValueHandling = NullValueHandling.Ignore)]
    public class ComboReportCountDto : IComboReportResultDto
    {
        public string Key { get; set; }
        public IList<string> Tags { get; set; }
        public string Description { get; set; }
        public CommandType CommandType { get; set; }
        public string Conditions { get; set; }
        public int Count { get; set; }
    }
}
