/*
 * Action states such as jumping, dashing, attacks, hook, healing, damage, down and death.
 */
namespace PELVENOR
{
    public enum State
    {
        isJumping,
        Normal,
        Dash,
        Attack,
        Attack2,
        Hook,
        Heal,
        Bounce,
        StandUp,
        DragTooPlayer,
        Damage,
        Down,
        Spell,
        Death
    }
}
