namespace Dranovex.Mobile.Application.ViewModels
{
    /// <summary>
    /// An RFID reader as the connections screen lists it.
    /// </summary>
    public class Device
    {
        public string Name { get; set; }
        public bool IsPaired { get; set; }
        public bool IsConnected { get; set; }
    }
}
