/*
 * Carries a new description when updating a reproduction code.
 */
using System.ComponentModel.DataAnnotations;

namespace Dranovex.Api.Shared.Models.Herd
{
    public class ReproductionCodeDefinitionUpdateDto
    {
        public string Description;
    }
}
