/*
 * Fields an embryo search can filter by, numbered from zero.
 */
namespace Dranovex.Mobile.Application.Helpers
{
    public enum EmbryoFilter
    {
        EmbryoId = 0,
        Cane = 1,
        Straw = 2
    }
}
