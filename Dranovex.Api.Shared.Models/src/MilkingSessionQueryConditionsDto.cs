using System.Collections.Generic;
using Dranovex.Models.Herd;

namespace Dranovex.Api.Shared.Models
{
    /// <summary>
    /// Filters milking sessions by herd status. A null list means no status filter is given.
    /// </summary>
    public class MilkingSessionQueryConditionsDto
    {
        /// <summary>
        /// specifies which rows to be returned by status: Inherd, SoldOrRemoved, Died or Displaced.
        /// </summary>
        public List<DairyCowHerdStatus> Include { get; set; }
    }
}
