/*
 * Report commands: basic ones from one to four, worklist commands from fifty.
 */
namespace Dranovex.Models.Ops
{
    public enum ReportCommandType
    {
        Undefined = 0,
        Count = 1,
        List = 2,
        Sum = 3,
        Graph = 4,

        TodoWorklist = 50,
        HospitalWorklist = 51,
        VeterinaryWorklist = 52
    }
}
