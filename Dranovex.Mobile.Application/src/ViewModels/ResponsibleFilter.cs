/*
 * Read-only snapshot of a responsible person's id, name and avatar bytes, copied in the
 * constructor for use as a filter choice.
 */
using Dranovex.Mobile.Data.Entities;

namespace Dranovex.Mobile.Application.ViewModels
{
    public class ResponsibleFilter
    {
        public ResponsibleFilter(Responsible responsible)
        {
            Id = responsible.Id;
            Name = responsible.Name;
            Avatar = responsible.Avatar;
        }

        public ulong Id { get; }
        public string Name { get; }
        public byte[] Avatar { get; }
    }
}
