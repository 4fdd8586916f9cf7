/*
 * Command kinds declared on one line, numbered from Undefined at 0 to EventsList at 11.
 */
namespace Dranovex.Models.Herd
{
    public enum CommandType
    {
        Undefined, Exam, List, Worklist, Count, Percent, Sum, Plot, Graph, Add, Enter, EventsList
    }
}
