// Stand-in for MvvmCross (not served here): MvvmCross.UI colours. Colours compare by value.
namespace MvvmCross.UI
{
    public record MvxColor(int R, int G, int B, int A = 255);

    public static class MvxColors
    {
        public static MvxColor White { get; } = new MvxColor(255, 255, 255);
    }
}
