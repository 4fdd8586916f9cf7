/*
 * Name, description and saved command id of a herd worklist; here the id is required, not
 * nullable.
 */
#nullable enable
namespace Dranovex.Api.Shared.Models.Reporting;

public class HerdWorklistMetadataDto
{
    public string ListName { get; set; }
    public string ListDescription { get; set; }

    public ulong SavedCommandId { get; set; }
}
