/*
 * Adds a string on-premise identifier alongside the ulong Id from IEntity.
 */
namespace Dranovex.Models.Interfaces
{
    public interface IOnPremiseEntity : IEntity
    {
        string OnPremiseGuid { get; set; }
    }
}
