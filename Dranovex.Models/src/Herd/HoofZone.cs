/*
 * Hoof zones 1 to 10, with InterdigitalCleft set to 0 though declared last, which makes it the
 * default.
 */
namespace Dranovex.Models.Herd
{
    public enum HoofZone
    {
		WeightBearingFront = 1,
		WeightBearingFrontLeft,
		WeightBearingLeft,
		WeightBearingCenter,
		WeightBearingFrontCenter,
		WeightBearingHind,
		OutsideFront,
		OutsideHind,
		AboveCoronet,
		InterdigitalSkin,
		InterdigitalCleft = 0
    }
}
