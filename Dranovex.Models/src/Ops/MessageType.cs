/*
 * Message categories; Undefined is zero, so it is the default.
 */
namespace Dranovex.Models.Ops
{
    public enum MessageType
    {
        Undefined = 0,
        Info = 1,
        News = 2,
        Alert = 3,
        Warning = 4,
        WorklistUpdate = 5,
        NewFeature = 6
    }
}
