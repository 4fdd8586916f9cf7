/*
 * Identifies the user responsible for a task by id and name parts, with an avatar URL string.
 */
namespace Dranovex.Api.Shared.Models.Herd
{
    public class AnimalTaskResponsibleDto
    {
        public ulong Id { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string AvatarUrl { get; set; }
    }
}
