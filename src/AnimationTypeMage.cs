/*
 * Six right-facing animations, including a spell, followed by the same six facing left.
 */
namespace PELVENOR
{
    public enum AnimationTypeMage
    {
        IdleRight,
        RunRight,
        AttackRight,
        SpellRight,
        TakeDamageRight,
        DownRight,
        IdleLeft,
        RunLeft,
        AttackLeft,
        SpellLeft,
        TakeDamageLeft,
        DownLeft
    }
}
