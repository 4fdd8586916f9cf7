/*
 * Adds a non-nullable BirthDate to the shared BaseAnimalCreateDto fields.
 */
using System;

namespace Dranovex.Api.Shared.Models.Herd
{
    public class DairyCowCreateDto : BaseAnimalCreateDto
    {
        public DateTimeOffset BirthDate { get; set; }
    }
}
