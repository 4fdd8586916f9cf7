// Stand-in for MvvmCross (not served here): the language binder view models expose as TextSource. Nothing reads text through it.
namespace MvvmCross.Localization
{
    public interface IMvxLanguageBinder
    {
    }

    public class MvxLanguageBinder : IMvxLanguageBinder
    {
        public MvxLanguageBinder(string namespaceName, string typeName)
        {
        }
    }
}
