/*
 * Zone integration settings that hold only a list of file mappings.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Dranovex.Models.Ops
{
    public class ZoneIntegrationConfiguration
    {
        public IList<FileMapping> FileMappings { get; set; }
    }
}
