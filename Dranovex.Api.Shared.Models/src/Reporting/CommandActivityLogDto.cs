/*
 * Carries one logged command run for a dairy: the actor (ActorId with ActorType), the command and
 * report command types, its result key and statement, and the optional saved command, report
 * definition and worklist it is linked to.
 */
#nullable enable
using System;
using Dranovex.Api.Shared.Models.Herd;
using Dranovex.Api.Shared.Models.Ops;
using Dranovex.Models.Herd;
using Dranovex.Models.Ops;
using Dranovex.Models.Reporting;

namespace Dranovex.Api.Shared.Models.Reporting;

public class CommandActivityLogDto
{
    public ulong Id { get; set; }
    public DateTimeOffset CreatedAt { get; set; }
    public DateTimeOffset? UpdatedAt { get; set; }
    public ulong DairyId { get; set; }
    public ulong? SavedCommandId { get; set; }
    public ulong? ReportCommandDefinitionId { get; set; }
    public ulong ActorId { get; set; }
    public ActorType ActorType { get; set; }
    public CommandType CommandType { get; set; }
    public ReportCommandType ReportCommandType { get; set; }
    public string ResultKey { get; set; }
    public DateTimeOffset? SessionDate { get; set; }
    public string Statement { get; set; }
    public ulong? HerdWorklistId { get; set; }

    /// <summary>
    /// Each related object mirrors an id above (Actor for ActorId, SavedCommand for SavedCommandId,
    /// and so on), and this class does not keep the pairs in step.
    /// </summary>
    public ActorDto Actor { get; set; }
    public SavedCommandDto SavedCommand { get; set; }
    public ReportCommandDefinitionDto ReportCommandDefinition { get; set; }
    public HerdWorklistDto HerdWorklist { get; set; }
}
