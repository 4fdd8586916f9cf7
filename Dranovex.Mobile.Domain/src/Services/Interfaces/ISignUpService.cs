/*
 * Declares a sign-up email request that returns a flag and an optional integer.
 */
using System.Threading.Tasks;

namespace Dranovex.Mobile.Domain.Services.Interfaces
{
    public interface ISignUpService
    {
        Task<System.Tuple<bool, int?>> RequestSignUpEmailAsync(string email);
    }
}
