/*
 * Declares a single async fetch of the list of system messages.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Dranovex.Mobile.Data.Entities;

namespace Dranovex.Mobile.Domain.Services.Interfaces
{
    public interface ISystemService
    {
        Task<IList<SystemMessage>> GetSystemMessagesAsync();
    }
}
