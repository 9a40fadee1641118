/*
 * Enemy animations: five right-facing states, followed by the same five facing left.
 */
namespace PELVENOR
{
    public enum AnimationTypeEnemy
    {
        IdleRight,
        RunRight,
        AttackRight,
        TakeDamageRight,
        DownRight,
        IdleLeft,
        RunLeft,
        AttackLeft,
        TakeDamageLeft,
        DownLeft
    }
}
