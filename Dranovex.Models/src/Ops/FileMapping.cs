/*
 * Maps file names that match a pattern to a title, a file type and an optional domain type.
 */
using Dranovex.Models.Reporting;

namespace Dranovex.Models.Ops
{
    public class FileMapping
    {
        public string NamePattern { get; set; }
        public string Title { get; set; }
        public FileType FileType { get; set; }
        public DomainType? DomainType { get; set; }
        /// <summary>
        /// Quarantine is on unless it is set to false.
        /// </summary>
        public bool ToQuarantine { get; set; } = true;
        public int? MaxFileAgeInHours { get; set; }
    }
}
