namespace Dranovex.Mobile.Application.ViewModels
{
    // An RFID reader as the connections screen lists it.
    public class Device
    {
        public string Name { get; set; }
        public bool IsPaired { get; set; }
        public bool IsConnected { get; set; }
    }
}
