namespace Dranovex.Models.Ops
{
    /// <summary>
    /// Marker for the payload of a system message.
    /// </summary>
    public interface IMessageData
    {
    }
}
