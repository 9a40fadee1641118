/*
 * Seven right-facing animations, including scream and hook, followed by the same seven facing
 * left.
 */
namespace PELVENOR
{
    public enum AnimationTypeFishBerserk
    {
        IdleRight,
        RunRight,
        ScreamRight,
        HookRight,
        AttackRight,
        GetDamageRight,
        DownRight,
        IdleLeft,
        RunLeft,
        ScreamLeft,
        HookLeft,
        AttackLeft,
        GetDamageLeft,
        DownLeft
    }
}
