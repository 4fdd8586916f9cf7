/*
 * Unit system choice; Imperial is zero, so it is the default.
 */
namespace Dranovex.Models.Ops
{
    public enum MeasurementSystemType
    {
        Imperial = 0,
        Metric = 1
    }
}
