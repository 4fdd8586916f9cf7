/*
 * Returns a dairy technician with its number, name, optional user link and actor. It implements
 * the entity, creatable, updatable and enableable interfaces, so code written against those
 * interfaces can read its Id, timestamps and IsEnabled.
 */
using System;
using Dranovex.Api.Shared.Models.Ops;
using Dranovex.Models.Interfaces;

namespace Dranovex.Api.Shared.Models.Herd
{
    public class DairyTechnicianDto
        : IEntity
        , ICreateableEntity
        , IUpdateableEntity
        , IEnableableEntity
    {
        public ulong Id { get; set; }

        public DateTimeOffset CreatedAt { get; set; }

        public ulong DairyId { get; set; }

        public ushort TechnicianNumber { get; set; }

        public string Name { get; set; }

        public bool IsEnabled { get; set; }

        public DateTimeOffset? UpdatedAt { get; set; }

        public ulong? UserId { get; set; }

        public ActorDto Actor { get; set; }
    }
}
