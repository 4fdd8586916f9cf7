using System;
using System.Collections.Generic;
using System.Linq;
using Dranovex.Models.Herd;
using Dranovex.Models.Ops;

namespace Dranovex.Api.Shared.Models.Herd
{
    /// <summary>
    /// Parameters that can be passed to GetAnimalTasks endpoint
    /// </summary>
    public class AnimalTaskQueryDto : BaseQueryDto
    {
        /// <summary>
        /// ActionStatuses that will be included in result filter
        /// </summary>        
        public ActionStatus[] ActionStatus { get; set; }
        /// <summary>
        /// ActionTypes that will be included in result filter. 
        /// If the type is Forage or Feed, both data sets are retrieved.
        /// </summary>
        public AnimalTaskType? ActionType { get; set; }
        /// <summary>
        /// Type of protocol. If provided, only tasks coming from protocols of this type will be retrieved.
        /// </summary>
        public ProtocolType? ProtocolType { get; set; }
        /// <summary>
        /// Number of days back results to retrieve
        /// </summary>
        public int DaysBack { get; set; }
        /// <summary>
        /// These flags are never written by AsQueryString, so they are lost when the query is sent
        /// as a query string.
        /// </summary>
        public bool IncludeCancelled { get; set; }
        public bool IncludeDeleted { get; set; }
        public bool IncludeDaysInMilk { get; set; }
        public bool IsRequired { get; set; }
        /// <summary>
        /// Pen number to filter. null or 0 for all pens.
        /// </summary>
        public int? PenNumber { get; set; }

        public IList<ulong> DairyCowIds { get; set; }
        public OverdueFilter Overdue { get; set; }
        public ushort? ProtocolNumber { get; set; }
        public DateTimeOffset? TaskDate { get; set; }        
        public ulong? ResponsibleId { get; set; }
        /// <summary>
        /// Retrieves tasks by it's action name
        /// </summary>
        public string TaskName { get; set; }

        /// <summary>
        /// Retrieves tasks by animal type.
        /// </summary>
        public FilterTaskAnimalType? AnimalType { get; set; }


        /// <summary>
        /// Builds the query string from the base part plus these filters; only some of the
        /// properties are included.
        /// </summary>
        public override string AsQueryString()
        {
            var queryStringComponents = new List<string>();

            if (ActionStatus != null)
            {
                // Each status is written as its own actionStatus pair, so the binder receives a
                // list.
                queryStringComponents.AddRange(ActionStatus.Select(a => $"actionStatus={a}"));
            }

            // Always written, even when null, which leaves an empty value as in "ActionType=".
            queryStringComponents.Add($"{nameof(ActionType)}={ActionType}");
            queryStringComponents.Add($"{nameof(DaysBack)}={DaysBack}");

            if (DairyCowIds != null && DairyCowIds.Any())
            {
                // One pair for each cow id, for example "DairyCowIds=5&DairyCowIds=9"; nothing
                // when the list is empty.
                queryStringComponents.AddRange(DairyCowIds.Select(dcId => $"{nameof(DairyCowIds)}={dcId}"));
            }

            queryStringComponents.Add($"{nameof(Overdue)}={Overdue}");

            if (ProtocolNumber != null)
            {
                queryStringComponents.Add($"{nameof(ProtocolNumber)}={ProtocolNumber}");
            }

            if (ResponsibleId != null)
            {
                queryStringComponents.Add($"{nameof(ResponsibleId)}={ResponsibleId}");
            }

            if (!string.IsNullOrEmpty(TaskName))
            {
                // TaskName is URL-encoded, so a name holding & or = stays a single value.
                queryStringComponents.Add("TaskName="+Uri.EscapeDataString(TaskName));
            }

            if (AnimalType.HasValue)
            {
                queryStringComponents.Add($"{nameof(AnimalType)}={AnimalType}");
            }


            // If the component list were ever empty this would end in a trailing "&"; in practice
            // it always holds ActionType, DaysBack and Overdue.
            return $"{base.AsQueryString()}&{string.Join("&", queryStringComponents)}";
        }       

    }        
}
