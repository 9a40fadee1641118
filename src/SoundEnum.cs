/*
 * Keys for ten sound effects covering movement, combat, pickups and menu clicks.
 */
namespace PELVENOR
{
    public enum SoundEnum
    {
        Jump,
        Land,
        Dash,
        GetDamage,
        Spell,
        EnemyMeleeAttack,
        LevelFinish,
        Collect,
        ButtonClick,
        Winning
    }
}
