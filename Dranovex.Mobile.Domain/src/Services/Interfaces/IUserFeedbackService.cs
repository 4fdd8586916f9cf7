/*
 * Declares posting feedback text with a client and version; the dairy id may be null.
 */
using System.Threading.Tasks;

namespace Dranovex.Mobile.Domain.Services.Interfaces
{
    public interface IUserFeedbackService
    {
       Task<bool> PostFeedbackAsync(ulong? dairyId, string client, string version, string content);
    }
}
