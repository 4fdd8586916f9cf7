/*
 * Supplies the app's fixed palette as read-only colors, each created once per theme instance from
 * red, green and blue values passed to MvxColor's constructor. Consumers reach it through ITheme,
 * and the notification and loader helpers take their backgrounds and white foregrounds from it.
 * Several names hold identical values, so changing one does not change its twin.
 */
using MvvmCross.UI;
using Dranovex.Mobile.Application.Themes.Interface;

namespace Dranovex.Mobile.Application.Themes
{
    public class MainTheme : ITheme
    {
        /// <summary>
        /// Arguments are red, green and blue in hex; for example 0x68, 0x87, 0x4F is red 104, green
        /// 135, blue 79.
        /// </summary>
        public MvxColor DullGreen { get; } = new MvxColor(0x68, 0x87, 0x4F);
        /// <summary>
        /// Background for success and animal-added toasts. It has the same value as Atlantis, which
        /// scanner-on toasts use, but is a separate property.
        /// </summary>
        public MvxColor MidGreen { get; } = new MvxColor(0x99, 0xBA, 0x4D);
        /// <summary>
        /// Background of the default loader.
        /// </summary>
        public MvxColor DarkCerulean { get; } = new MvxColor(0x00, 0x4C, 0x76);
        /// <summary>
        /// Identical in value to PacificBlue.
        /// </summary>
        public MvxColor Cyan { get; } = new MvxColor(0x00, 0xA0, 0xE3);
        public MvxColor Black { get; } = new MvxColor(0x00, 0x00, 0x00);
        /// <summary>
        /// Foreground of every toast NotificationHelper builds, and both text colors of the default
        /// loader.
        /// </summary>
        public MvxColor White { get; } = new MvxColor(0xFF, 0xFF, 0xFF);
        public MvxColor CamouflageGreen { get; } = new MvxColor(0x80, 0x80, 0x6F);
        public MvxColor Wheat { get; }          = new MvxColor(0xF5, 0xDE, 0xB2);
        public MvxColor GreyStrokes { get; } = new MvxColor(0xCF, 0xCF, 0xCF);
        public MvxColor GreyBackgroundRows { get; } = new MvxColor(0xF1, 0xF1, 0xF1);
        public MvxColor GreyBottomBar { get; } = new MvxColor(0x8C, 0x8C, 0x8C);
        public MvxColor GreyText { get; } = new MvxColor(0x53, 0x53, 0x53);
        public MvxColor GreyDisabledText { get; } = new MvxColor(0xBC, 0xBD, 0xC0);
        /// <summary>
        /// Background for error, warning and no-connection toasts.
        /// </summary>
        public MvxColor Red { get; } = new MvxColor(0xD0, 0x02, 0x1B);
        public MvxColor PersianRed { get; } = new MvxColor(0xCC, 0x33, 0x33);
        public MvxColor MilkingFirst { get; } = new MvxColor(0x00, 0x50, 0x9F);
        public MvxColor MilkingSecond { get; } = new MvxColor(0x00, 0xAD, 0xBE);
        public MvxColor MilkingThird { get; } = new MvxColor(0x4B, 0xC7, 0xB5);
        public MvxColor MilkingFourth { get; } = new MvxColor(0xB7, 0xE9, 0xAD);
        /// <summary>
        /// The decimal 0 here is the same zero component as 0x00 elsewhere.
        /// </summary>
        public MvxColor OceanBoatBlue { get; } = new MvxColor(0, 0xbf, 0xbf);
        public MvxColor OceanBlue { get; } = new MvxColor(0x00, 0x78, 0xc2);
        public MvxColor Pear { get; } = new MvxColor(0xD6, 0xDE, 0x23);
        public MvxColor Tana { get; } = new MvxColor(0xD4, 0xDC, 0xBE);
        /// <summary>
        /// Differs from LightAtlantis only by one step in red (0xEB against 0xEA).
        /// </summary>
        public MvxColor Loafer { get; } = new MvxColor(0xEB, 0xF1, 0xDB);
        public MvxColor GreenTotal { get; } = new MvxColor(0x67, 0x85, 0x4E);
        public MvxColor PinkBackgroundRow { get; } = new MvxColor(0xFF, 0xE7, 0xD1);
        public MvxColor YAxis1 { get; } = new MvxColor(0x2D, 0x1F, 0x86);
        public MvxColor YAxis2 { get; } = new MvxColor(0x11, 0x77, 0x33);
        public MvxColor YAxis3 { get; } = new MvxColor(0x44, 0xAA, 0x99);
        public MvxColor YAxis4 { get; } = new MvxColor(0x99, 0x99, 0x33);
        public MvxColor YAxis5 { get; } = new MvxColor(0xDD, 0xCC, 0x77);
        public MvxColor YAxis6 { get; } = new MvxColor(0xCC, 0x66, 0x77);
        public MvxColor YAxis7 { get; } = new MvxColor(0x88, 0x22, 0x55);
        public MvxColor YAxis8 { get; } = new MvxColor(0xAA, 0x44, 0x99);
        /// <summary>
        /// Background for info toasts; close to YellowTaskStatus but not equal to it.
        /// </summary>
        public MvxColor NotificationInfoBackground { get; } = new MvxColor(0xD9, 0x9A, 0x32);
        public MvxColor Amber { get; } = new MvxColor(0xFF, 0xC2, 0x0E);
        public MvxColor BlueV2 { get; } = new MvxColor(0x00, 0x76, 0xC5);
        public MvxColor GrayV2 { get; } = new MvxColor(0xBD, 0xBF, 0xC1);

        /// <summary>
        /// Background for scanner-on toasts.
        /// </summary>
        public MvxColor Atlantis { get; } = new MvxColor(0x99, 0xBA, 0x4D);
        public MvxColor VeryLightGray { get; } = new MvxColor(0xE5, 0xE5, 0xE5);
        public MvxColor LightAtlantis { get; } = new MvxColor(0xEA, 0xF1, 0xDB);
        /// <summary>
        /// Background for scanner-off toasts.
        /// </summary>
        public MvxColor LightGray { get; } = new MvxColor(0xBA, 0xBA, 0xBA);
        public MvxColor Whisper { get; } = new MvxColor(0xE4, 0xE4, 0xE4);
        public MvxColor GlacierBlue { get; } = new MvxColor(0x9F, 0xCF, 0xE3);
        public MvxColor PacificBlue { get; } = new MvxColor(0x00, 0xA0, 0xE3);
        public MvxColor GreyBackgroundList { get; } = new MvxColor(0xF6, 0xF6, 0xF6);
        public MvxColor DarkGray { get; } = new MvxColor(0xA9, 0xA9, 0xA9);
        public MvxColor BackgroundLightGray { get; } = new MvxColor(0xF9, 0xF9, 0xF9);
        /// <summary>
        /// Same value as LightGreenSolid.
        /// </summary>
        public MvxColor EditItemLightGreen { get; } = new MvxColor(0xD0, 0xDE, 0xAF);
        public MvxColor AquaGreen { get; } = new MvxColor(0x44, 0xAB, 0x9A);
        public MvxColor LightGreenSolid { get; } = new MvxColor(0xD0, 0xDE, 0xAF);
        public MvxColor LightGreenBorder { get; } = new MvxColor(0x95, 0xBA, 0x4F);
        public MvxColor LightGreenBackground { get; } = new MvxColor(0xFB, 0xFF, 0xF5);
        public MvxColor ScannedLightGreenBackground { get; } = new MvxColor(0xEC, 0xF2, 0xDF);
        public MvxColor GreenTaskStatus { get; } = new MvxColor(0x0, 0x99, 0x6B);
        public MvxColor YellowTaskStatus { get; } = new MvxColor(0xD9, 0x98, 0x30);
    }
}
