/*
 * Describes a load and its feeder, with nullable double target and actual as-fed weights, so
 * either weight may be absent.
 */
namespace Dranovex.Api.Shared.Models.Feed {
    public class LoadInformationDto {
        public string LoadDescription { get; set; }
        public double? TargetAsFedWeight { get; set; }
        public double? ActualAsFedWeight { get; set; }
        public string FeederName { get; set; }
    }
}
