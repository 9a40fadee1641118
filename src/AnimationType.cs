/*
 * Lists player animation states in right and left forms, with two death animations on each side.
 */
namespace PELVENOR
{
    public enum AnimationType
    {
        IdleRight,
        IdleLeft,
        RunRight,
        RunLeft,
        DeathRight1,
        DeathRight2,
        SlideRight,
        JumpRight,
        DamageRight,
        DamageLeft,
        JumpLeft,
        SlideLeft,
        DeathLeft1,
        DeathLeft2
    }
}
