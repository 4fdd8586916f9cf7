/*
 * Adds a new cow number to standard event data, without pen or protocol fields. Validation
 * requires the number to be at least 1.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Dranovex.Api.Shared.Models.Herd.DataEntry
{
    public class XidEventDataDto : StandardEventDataDto
    {
        [Range(1, Int32.MaxValue)]
        public int NewCowNumber { get; set; }
    }
}
