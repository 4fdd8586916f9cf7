/*
 * Pairs a display label with a value typed as object, so a value of any kind fits.
 */
using Dranovex.Api.Shared.Extensions;
using System.ComponentModel.DataAnnotations;
using Dranovex.Models.Herd;

namespace Dranovex.Api.Shared.Models.Herd
{
    public class ChoiceDefinitionDto
    {
        public string Label { get; set; }
        public object Value { get; set; }
    }
}
