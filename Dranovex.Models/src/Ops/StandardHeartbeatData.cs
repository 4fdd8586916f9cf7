/*
 * Heartbeat data that carries only a serial number string.
 */
using Humanizer;

namespace Dranovex.Models.Ops
{
    public class StandardHeartbeatData
    {
        public string SerialNumber { get; set; }
    }
}
