/*
 * Carries one pen's milking summary as JSON: shift identity, parlor setup, milk totals, timing,
 * flow readings and a long run of per-pen counters. Newtonsoft.Json binds several properties to
 * JSON keys that differ from the C# names. A C# property can therefore be renamed without changing
 * the JSON, but editing an attribute string changes which key is read or written.
 */
using System;
using Newtonsoft.Json;

namespace Dranovex.Api.Shared.Models.Parlor
{
    public class DC305PenMilkingDto
    {
        /// <summary>
        /// Bound to the MilkingDate key, so code reads ReportDate while the JSON uses MilkingDate.
        /// </summary>
        [JsonProperty("MilkingDate")]
        public DateTimeOffset ReportDate { get; set; }

        /// <summary>
        /// Filled from MilkingNumber into a ushort, so a negative value or one above 65535 cannot
        /// be stored here.
        /// </summary>
        [JsonProperty("MilkingNumber")]
        public ushort ShiftNumber { get; set; }

        public int PitNumber { get; set; }

        public string Vendor { get; set; }

        public int StallsUsed { get; set; }

        public int ParlorDimension { get; set; }

        public int Sides { get; set; }

        public string Version { get; set; }

        public double TotalMilk { get; set; }

        /// <summary>
        /// TotalCows maps to PenCount and CowsWithMilk maps to MilkedCount. They are two separate
        /// values, and nothing here checks that MilkedCount stays at or below PenCount.
        /// </summary>
        [JsonProperty("TotalCows")]
        public int PenCount { get; set; }

        [JsonProperty("CowsWithMilk")]
        public int MilkedCount { get; set; }

        public ushort PenNumber { get; set; }

        public double MilkPerHour { get; set; }

        public double MilkPerCow { get; set; }

        /// <summary>
        /// Whole minutes, read from TotalTimeMins. StartDateTime and StopDateTime fill StartedAt
        /// and EndedAt below, and nothing here checks that this value matches their difference.
        /// </summary>
        [JsonProperty("TotalTimeMins")]
        public int TotalTimeMinutes { get; set; }

        [JsonProperty("StartDateTime")]
        public DateTimeOffset StartedAt { get; set; }

        [JsonProperty("StopDateTime")]
        public DateTimeOffset EndedAt { get; set; }

        public int PenGap { get; set; }

        public double MaximumTemperature { get; set; }

        public double AvgTimeLowFlow { get; set; }

        /// <summary>
        /// Read from AvgPerMin.
        /// </summary>
        [JsonProperty("AvgPerMin")]
        public double AvgFlow { get; set; }

        public double AvgDuration { get; set; }

        /// <summary>
        /// Read from AvgDeviation as an int, while the averages around it are doubles.
        /// </summary>
        [JsonProperty("AvgDeviation")]
        public int Deviation { get; set; }

        public int NotId { get; set; }

        public double PeakFlow { get; set; }

        /// <summary>
        /// Read from PcttimeInLF.
        /// </summary>
        [JsonProperty("PcttimeInLF")]
        public double PercentTimeInLowFlow { get; set; }

        /// <summary>
        /// The keys Flow15Secs, Flow30Secs and Flow60Secs map to Flow15, Flow30 and Flow60 in turn.
        /// </summary>
        [JsonProperty("Flow15Secs")]
        public double Flow15 { get; set; }

        [JsonProperty("Flow30Secs")]
        public double Flow30 { get; set; }

        [JsonProperty("Flow60Secs")]
        public double Flow60 { get; set; }

        /// <summary>
        /// A double, while the Reattach counter further down is a separate int.
        /// </summary>
        public double TotalReattaches { get; set; }

        /// <summary>
        /// Read from PctUnitOnTime.
        /// </summary>
        [JsonProperty("PctUnitOnTime")]
        public double PercentUnitOnTime { get; set; }

        public double MilkPerStallPerHour { get; set; }

        public double CowsPerStallPerHour { get; set; }

        public double CowsPerHour { get; set; }

        public double Conductivity { get; set; }

        public int TotalSteps { get; set; }

        public int Dry { get; set; }

        public int NotRead { get; set; }

        public int Pedometer { get; set; }

        public int Reattach { get; set; }

        public int NoMilk { get; set; }

        public int ManualId { get; set; }

        public int EnterTwice { get; set; }

        public int NoAttach { get; set; }

        public int NoLetDown { get; set; }

        public int SuspectWt { get; set; }

        public int MilkedButSold { get; set; }

        public int NotMilking { get; set; }

        public int WeightTossed { get; set; }

        public int ManualMode { get; set; }

        public int NotFound { get; set; }

        public int EarlyFall { get; set; }

        public int LateReHang { get; set; }

        public int ManualDetach { get; set; }

        public int NoDuration { get; set; }

        /// <summary>
        /// Err20 through Err31 have no JsonProperty attribute, so each binds to a key spelled
        /// exactly like its property name.
        /// </summary>
        public int Err20 { get; set; }

        public int Err21 { get; set; }

        public int Err22 { get; set; }

        public int Err23 { get; set; }

        public int Err24 { get; set; }

        public int Err25 { get; set; }

        public int Err26 { get; set; }

        public int Err27 { get; set; }

        public int Err28 { get; set; }

        public int Err29 { get; set; }

        public int Err30 { get; set; }

        public int Err31 { get; set; }
    }
}
