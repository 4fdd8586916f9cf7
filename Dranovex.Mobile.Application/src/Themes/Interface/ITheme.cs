/*
 * A named palette that shared code reads colors from, with every shade supplied by an implementer
 * as a get-only MvvmCross MvxColor. The members group into base colors, grey shades for strokes,
 * rows, lists, bars and text, four milking colors, eight Y-axis chart colors, and colors for
 * notifications, edit items, scanned rows and task status.
 */
using MvvmCross.UI;

namespace Dranovex.Mobile.Application.Themes.Interface
{
    public interface ITheme
    {
        MvxColor DullGreen { get; }
        MvxColor MidGreen { get; }
        MvxColor DarkCerulean { get; }
        MvxColor Cyan { get; }
        MvxColor Black { get; }
        MvxColor White { get; }
        MvxColor CamouflageGreen { get; }
        MvxColor Wheat { get; }
        MvxColor GreyStrokes { get; }
        MvxColor GreyBackgroundRows { get; }
        MvxColor GreyBackgroundList { get; }
        MvxColor GreyBottomBar { get; }
        MvxColor GreyText { get; }
        MvxColor GreyDisabledText { get; }
        MvxColor Red { get; }
        MvxColor PersianRed { get; }
        /// <summary>
        /// MilkingFirst to MilkingFourth are four separate colors, one per ordinal position.
        /// </summary>
        MvxColor MilkingFirst { get; }
        MvxColor MilkingSecond { get; }
        MvxColor MilkingThird { get; }
        MvxColor MilkingFourth { get; }
        MvxColor OceanBoatBlue { get; }
        MvxColor OceanBlue { get; }
        MvxColor Pear { get; }
        MvxColor Tana { get; }
        MvxColor Loafer { get; }
        MvxColor GreenTotal { get; }
        MvxColor PinkBackgroundRow { get; }
        /// <summary>
        /// YAxis1 to YAxis8 provide eight separate colors, one per numbered axis.
        /// </summary>
        MvxColor YAxis1 { get; }
        MvxColor YAxis2 { get; }
        MvxColor YAxis3 { get; }
        MvxColor YAxis4 { get; }
        MvxColor YAxis5 { get; }
        MvxColor YAxis6 { get; }
        MvxColor YAxis7 { get; }
        MvxColor YAxis8 { get; }
        MvxColor NotificationInfoBackground { get; }
        MvxColor Atlantis { get;  }
        MvxColor Amber { get;  }
        MvxColor VeryLightGray { get;  }
        MvxColor LightAtlantis { get;  }
        MvxColor LightGray { get; }
        MvxColor Whisper { get; }
        MvxColor GlacierBlue { get; }
        MvxColor PacificBlue { get; }
        MvxColor DarkGray { get; }
        MvxColor BackgroundLightGray { get; }
        MvxColor EditItemLightGreen { get; }
        MvxColor AquaGreen { get; }
        MvxColor GrayV2 { get; }
        MvxColor BlueV2 { get; }
        MvxColor LightGreenSolid { get; }
        MvxColor LightGreenBorder { get;}
        MvxColor ScannedLightGreenBackground { get; }
        MvxColor LightGreenBackground { get; }
        MvxColor GreenTaskStatus { get; }
        MvxColor YellowTaskStatus { get; }
    }
}
