/*
 * An empty base type; TreatmentActionData derives from it, and ProtocolActionPatch.ActionData is
 * declared as it.
 */
namespace Dranovex.Mobile.Data.Entities
{
    public class ProtocolActionData
    {
    }
}
