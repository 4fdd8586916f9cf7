/*
 * Describes a recursive family-tree node: a cow with its birth date, its dam as another node of
 * the same type, its sire, and its offspring as further nodes, so trees nest in both directions.
 */
using System;
using System.Collections.Generic;
using Dranovex.Models.Ops;

namespace Dranovex.Api.Shared.Models.Herd
{
    public class AnimalAncestryIdentityDto
    {
        public MinimalDairyCowIdentityDto DairyCow { get; set; }        
        public DateTimeOffset BirthDate { get; set; }
        public AnimalAncestryIdentityDto Dam { get; set; }   
        public byte DamLactation { get; set; }
        public SireDto Sire { get; set; }
        public IList<AnimalAncestryIdentityDto> Offspring { get; set; }        
    }
}
