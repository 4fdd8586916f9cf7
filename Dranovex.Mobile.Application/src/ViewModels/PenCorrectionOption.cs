/*
 * Pen correction options, from Stay and Move through Cancel, None, MarkDone and Vetlist.
 */
namespace Dranovex.Mobile.Application.ViewModels
{
    public enum PenCorrectionOption
    {
        Stay,
        Move,
        MoveAll,
        MoveNone,
        HealthIssue,
        Id_Correction,
        New_Event,
        Better_Judgement,
        Cancel,
        None,
        MarkDone,
        Vetlist
    }
}
