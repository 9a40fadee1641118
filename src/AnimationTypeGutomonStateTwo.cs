/*
 * Seven right-facing animations, from stand-up through heal to down, followed by the same seven
 * facing left.
 */
namespace PELVENOR
{
    public enum AnimationTypeGutomonStateTwo
    {
        StandUpRight,
        IdleRight,
        RunRight,
        AttackRight,
        HealRight,
        DamageRight,
        DownRight,
        StandupLeft,
        IdleLeft,
        RunLeft,
        AttackLeft,
        HealLeft,
        DamageLeft,
        DownLeft
    }
}
