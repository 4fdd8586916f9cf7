/*
 * Comparison operators for visualization filters; an unset value means None, which is zero.
 */
namespace Dranovex.Models.Widgets
{
    public enum VisualizationFilterType
    {
        None = 0,
        Equal = 1,
        NotEqual = 2,
        Less = 3,
        LessOrEqual = 4,
        Greater = 5,
        GreaterOrEqual = 6
    }
}
