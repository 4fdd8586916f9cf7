/*
 * Abstract base for protocol templates, holding an ID, creation and update times, a standard event
 * code, a key, default title and description, a product type, and flags for adult or heifer use,
 * enabled and deleted.
 */
using System;
using Dranovex.Models.Herd;

namespace Dranovex.Models.Ops
{
    public abstract class BaseProtocolTemplate
    {
        public ulong Id { get; set; }
        public DateTimeOffset CreatedAt { get; set; }
        public DateTimeOffset? UpdatedAt { get; set; }
        
        public StandardEventCode StandardEventCode { get; set; }
        public string Key { get; set; }
        public string DefaultTitle { get; set; }
        public string DefaultDescription { get; set; }
        public DairyProductType ProductType { get; set; }
        /// <summary>
        /// The adult and heifer flags are separate booleans, so a template can be marked for both,
        /// for either one or for neither.
        /// </summary>
        public bool IsAdultProtocolTemplate { get; set; }
        public bool IsHeiferProtocolTemplate { get; set; }
        public bool IsEnabled { get; set; }
        public bool IsDeleted { get; set; }
    }
}
