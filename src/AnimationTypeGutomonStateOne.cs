/*
 * Five right-facing animation states for the first state, followed by the same five facing left.
 */
namespace PELVENOR
{
    public enum AnimationTypeGutomonStateOne
    {
        IdleRight,
        RunRight,
        AttackRight,
        DamageRight,
        DownRight,
        IdleLeft,
        RunLeft,
        AttackLeft,
        DamageLeft,
        DownLeft
    }
}
