/*
 * Labels a consumer as ParlorIntegration (value 0) or Mobile (value 1).
 */
namespace Dranovex.Api.Shared.Validation {
    public enum ConsumedBy {
        ParlorIntegration,
        Mobile
    }
}
