/*
 * Refit contract for three parameterless GETs of system-wide lists: time zones, system messages
 * and test day sources, none of them scoped to a dairy or a user.
 */
using System.Threading.Tasks;
using Refit;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Shared.Models;
using Dranovex.Api.Shared.Models.Herd;
using Dranovex.Api.Shared.Models.Ops;
using Dranovex.Api.Shared.Models.System;

namespace Dranovex.Api.Client.Clients.Interfaces
{
    public interface ISystemClient
    {
        [Get("/system/timezones")]
        Task<RestResult<CollectionDto<TimeZoneDto>>> GetTimeZonesAsync();

        [Get("/system/messages")]
        Task<RestResult<CollectionDto<SystemMessageDto>>> GetSystemMessagesAsync();

        [Get("/system/testdaysources")]
        Task<RestResult<CollectionDto<TestDaySourceDto>>> GetTestDaySourcesAsync();
    }
}
