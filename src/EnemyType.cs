/*
 * Selects which enemy class a Spawner builds for its waves.
 */
namespace PELVENOR
{
    public enum EnemyType
    {
        RatEnemy,
        Mage,
        Ghoul,
        FishBerserk,
        Glutomon,
        GlutomonTWO,
        GlutomonTHREE
    }
}
