/*
 * Gives an entity a boolean flag saying whether it is enabled.
 */
namespace Dranovex.Models.Interfaces
{
    public interface IEnableableEntity
    {
        bool IsEnabled { get; set; }
    }
}
