namespace Dranovex.Models.Ops
{
    public enum OutgoingIntegrationType
    {
        /// <summary>
        /// Values are implicit, 0 to 6, by position.
        /// </summary>
        Undefined,
        Activity, // Outbound full set of data coming into DRANOVEX Platform but available in UI
        MilkRecording, // Outbound milk weights, footnotes
        Measurements, // Outbound measurements and growth summary requests and data
        Genetics, // (Time-Based), Outbound ICAR SLW/HCT data or genomic sample requests
        Support, // Inbound UDL-like calendar and test day requests and data
        ParlorManufacturer // Outbound of parlor sorts, parlink, and parlor holds
    }
}
