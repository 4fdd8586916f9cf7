/*
 * Abstract base for task action data; its protected constructor lets only subclasses create
 * instances.
 */
using Dranovex.Models.Herd;
using Newtonsoft.Json;

namespace Dranovex.Api.Shared.Models.Herd
{
    public abstract class TaskActionDataDto
    {
        protected TaskActionDataDto()
        {
        }
    }
}
