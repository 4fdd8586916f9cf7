/*
 * Tracing settings: a request size limit in bytes, a list of disallowed paths and a list of
 * allowed exceptions. SectionName names their configuration section.
 */
using System.Collections.Generic;

namespace Dranovex.Api.Shared.Models
{
    public class RequestResponseTracingOptions
    {
        public const string SectionName = "RequestResponseTracing";
        public int RequestSizeLimitInBytes { get; set; }
        public List<string> PathDisallowList { get; set; }
        public List<string> ExceptionAllowList { get; set; }
    }
}
