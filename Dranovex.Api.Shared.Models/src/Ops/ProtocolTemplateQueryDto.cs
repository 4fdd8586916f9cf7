namespace Dranovex.Api.Shared.Models.Ops
{
    /// <summary>
    /// Paged filter for protocol templates.
    /// </summary>
    public class ProtocolTemplateQueryDto : PaginationQueryDto
    {
        /// <summary>
        /// Will include disabled items if null or true, will not include disabled items if false.
        /// </summary>
        public bool? IncludeDisabled { get; set; }

        /// <summary>
        /// If set, will filter to items matching the flag, otherwise returns all.
        /// </summary>
        public bool? IncludeDeleted { get; set; }

        /// <summary>
        /// Raw number for the protocol type; null means no filter.
        /// </summary>
        public int? ProtocolType { get; set; }
    }
}
