using SFML.System;

namespace PELVENOR
{
    /// <summary>
    /// Slow, tough melee enemy: behaves like the Rat, with its own sheet, more life and a harder
    /// hit.
    /// </summary>
    internal class Ghoul : Rat
    {
        public override int DropChance { get; set; } = 30;
        public override float MoveSpeed { get; set; } = 45f;
        public override int life { get; set; } = 2;
        public override int attackdamage { get; set; } = 2;

        internal Ghoul(Vector2f spawnPoint, Player player, LevelEditor level)
            : base(spawnPoint, player, level) { }

        public override void Initialize()
        {
            // Same 8x10 layout and rows as the rat; only the texture differs.
            texture = TextureEnum.Ghoul;
            base.Initialize();
        }
    }
}
