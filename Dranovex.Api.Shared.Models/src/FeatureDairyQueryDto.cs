using System;

namespace Dranovex.Api.Shared.Models
{
    /// <summary>
    /// Feature dairy query with a consultant name and an assigned flag.
    /// </summary>
    public class FeatureDairyQueryDto : QueryDto
    {
        public bool? IsAssigned { get; set; }
        public string ConsultantName { get; set; }

        public override string AsQueryString()
        {
            // consultantName is always sent and is empty when null; the name is escaped so that
            // reserved characters in it stay part of the value.
            var queryString = base.AsQueryString() + "&consultantName=" + Uri.EscapeDataString(ConsultantName ?? string.Empty);
            if (IsAssigned.HasValue)
            {
                queryString += $"&isAssigned={IsAssigned}";
            }
            return queryString;
        }
    }
}
