/*
 * Nine right-facing animations, from stand-up through three suck phases to down, then the same
 * nine facing left.
 */
namespace PELVENOR
{
    public enum AnimationTypeGutomonStateThree
    {
        StandUpRight,
        IdleRight,
        RunRight,
        SuckRight1,
        SuckRight2,
        SuckRight3,
        AttackRight,
        DamageRight,
        DownRight,
        StandupLeft,
        IdleLeft,
        RunLeft,
        SuckLeft1,
        SuckLeft2,
        SuckLeft3,
        AttackLeft,
        DamageLeft,
        DownLeft
    }
}
