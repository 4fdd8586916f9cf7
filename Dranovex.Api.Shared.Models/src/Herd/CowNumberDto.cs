/*
 * Wraps a cow number. The only constructor requires one, because there is no parameterless form.
 */
using Dranovex.Api.Shared.Extensions;

namespace Dranovex.Api.Shared.Models.Herd
{
    public class CowNumberDto
    {
        public CowNumberDto(int cowNumber)
        {
            this.CowNumber = cowNumber;
        }
        public int CowNumber { get; set; }
    }
}
