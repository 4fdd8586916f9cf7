/*
 * Eight claws numbered 1 to 8, front legs before hind; 0 has no name.
 */
namespace Dranovex.Models.Herd
{
    public enum ClawNumber
    {
        LeftFrontLeftClaw = 1,
        LeftFrontRightClaw,
        RightFrontLeftClaw,
        RightFrontRightClaw,
        LeftHindLeftClaw,
        LeftHindRightClaw,
        RightHindLeftClaw,
        RightHindRightClaw
    }
}
