/*
 * Keys for textures: the player, three levels, each enemy including three Glutomon stages, an
 * energy ball, ladder, pillar and spikes, pickups, enemy icons and start-screen buttons.
 */
namespace PELVENOR
{
    public enum TextureEnum
    {
        Player,
        Level1,
        Level2,
        Level3,
        RatEnemy,
        FishBerserk,
        FishBerserkAttack,
        Ghoul,
        RatMage,
        GlutomonONE,
        GlutomonTWO,
        GlutomonTHREE,
        Rufzeichen,
        EnergyBall,
        Ladder,
        Pillar,
        Spikes,
        Heart,
        Boots,
        Carrot,
        HealthPotion,
        StaminaPotion,
        RatIcon,
        MageIcon,
        GoulIcon,
        FishBerserkIcon,
        StartScreen,
        PlayButton,
        CreditButton,
        ExitButton,
    }
}
