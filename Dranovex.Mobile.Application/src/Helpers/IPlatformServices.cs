/*
 * Platform hooks that start a phone call or open a website, each returning a bool task.
 */
using System.Threading.Tasks;

namespace Dranovex.Mobile.Application.Helpers
{
    public interface IPlatformServices
    {
        Task<bool> MakePhoneCallAsync(string number);
        Task<bool> NavigateToWebsiteAsync(string url);
    }
}
