/*
 * Gives an entity a ulong Id; IOnPremiseEntity builds on this contract.
 */
namespace Dranovex.Models.Interfaces
{
    public interface IEntity
    {
        ulong Id { get; set; }
    }
}
