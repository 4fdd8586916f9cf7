/*
 * Contract for a report result identified by Key, with tags, a description, a CommandType and a
 * conditions string.
 */
using System.Collections.Generic;
using Dranovex.Models.Herd;

namespace Dranovex.Api.Shared.Models.Herd {
    public interface IComboReportResultDto {
        string Key { get; set; }
        IList<string> Tags { get; set; }
        string Description { get; set; }
        CommandType CommandType { get; set; }
        string Conditions { get; set; }
    }
}
