/*
 * Extends an event change with string-keyed Errors and Warnings maps. Both start empty, so they
 * are never null after construction.
 */
using System.Collections.Generic;

namespace Dranovex.Api.Shared.Models.Herd
{
    public class EventChangeResultDto : EventChangeDataDto
    {
        public Dictionary<string, string> Errors { get; set; } = new Dictionary<string, string>();
        public Dictionary<string, string> Warnings { get; set; } = new Dictionary<string, string>();
    }
}
