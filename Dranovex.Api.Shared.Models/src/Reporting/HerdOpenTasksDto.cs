#nullable enable
namespace Dranovex.Api.Shared.Models.Reporting;

public class HerdOpenTasksDto
{
    public int CompletedTasks { get; set; }
    public int CurrentDoneTasks { get; set; }
    public int CurrentTasks { get; set; }
    public int DoneTasks { get; set; }
    public int NonRequiredTodoTasks { get; set; }
    public int NonRequiredDoneTasks { get; set; }
    public int RequiredTodoTasks { get; set; }
    public int RequiredDoneTasks { get; set; }
    public int SkippedTasks { get; set; }
    public int TodoTasks { get; set; }
    public int WrongPenDoneTasks { get; set; }
    public int UpcomingTasks { get; set; }
    /// <summary>
    /// Every counter is an int that defaults to zero. This class derives none of them, so
    /// TotalTasks is not checked against the other values.
    /// </summary>
    public int TotalTasks { get; set; }
    public int CurrentTodoTasks { get; set; }
    public int OverdueTodoTasks { get; set; }
    public int CurrentCompletedTasks { get; set; }
    public int OverdueCompletedTasks { get; set; }
    public int CurrentSkippedTasks { get; set; }
    public int OverdueSkippedTasks { get; set; }
    public int CurrentRequiredTodoTasks { get; set; }
    public int OverdueRequiredTodoTasks { get; set; }
    public int CurrentRequiredDoneTasks { get; set; }
    public int OverdueRequiredDoneTasks { get; set; }
    public int CurrentNonRequiredTodoTasks { get; set; }
    public int OverdueNonRequiredTodoTasks { get; set; }
    public int CurrentNonRequiredDoneTasks { get; set; }
    public int OverdueNonRequiredDoneTasks { get; set; }
}
