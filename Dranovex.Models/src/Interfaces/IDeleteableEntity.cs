/*
 * Gives an entity a boolean flag marking it as deleted.
 */
namespace Dranovex.Models.Interfaces
{
    public interface IDeleteableEntity
    {
        bool IsDeleted { get; set; }
    }
}
