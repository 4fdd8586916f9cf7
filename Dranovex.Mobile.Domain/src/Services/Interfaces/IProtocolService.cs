/*
 * Declares protocol handling for a dairy: fetching definitions and plans, finding a cow's active
 * protocols from its lactation and withdrawal dates, and updating, listing and processing protocol
 * actions as tasks.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Dranovex.Mobile.Data.Entities;
using Dranovex.Mobile.Domain.Models;

namespace Dranovex.Mobile.Domain.Services.Interfaces
{
    public interface IProtocolService
    {
        /// <summary>
        /// Both withdrawal dates are nullable, and the definitions to check are passed in.
        /// </summary>
        Task<List<ProtocolEventItem>> GetActiveProtocols(ulong dairyId, ulong dairyCowId, int lactation, DateTimeOffset? milkWithdrawalDate, DateTimeOffset? beefWithdrawalDate, List<ProtocolDefinition> protocolDefinitions);
        Task<IList<ProtocolDefinition>> GetProtocolsAsync(ulong dairyId);
        Task<bool> UpdateProtocolActionAsync(ProtocolAction protocolAction);
        bool UpdateProtocolActionsStatus(ulong dairyId, IList<ProtocolAction> protocolActions);
        List<ProtocolAction> GetTodayTask(ulong dairyId);
        Task<bool> ProcessPendingTasks(ulong dairyId);
        Task<List<ProtocolAction>> GetCowOpenTaskAsync(ulong dairyId, ulong dairyCowId);
        List<ProtocolPlan> GetProtocolPlans(ulong dairyId);
    }
}
