using SFML.Audio;
using SFML.Graphics;
using SFML.System;

namespace PELVENOR
{
    /// <summary>
    /// A pick-up lying in the level: the player collects it by touching it.
    /// </summary>
    class Item : GameObject
    {
        public Player player;
        public ItemType type;
        public bool collected = false;

        private Sprite sprite;
        // Shared by all items, so the sound plays on after a collected item is dropped.
        private static Sound collect = new Sound();

        public Item(Vector2f position, Player player, ItemType type)
        {
            Position = position;
            this.player = player;
            this.type = type;
        }

        public override void Initialize()
        {
            TextureEnum texture = type switch
            {
                ItemType.Carrot => TextureEnum.Carrot,
                ItemType.Boots => TextureEnum.Boots,
                ItemType.HealthPotion => TextureEnum.HealthPotion,
                _ => TextureEnum.StaminaPotion,
            };
            sprite = new Sprite(AssetManager.Instance.Textures[texture]);
            sprite.Origin = new Vector2f(sprite.GetLocalBounds().Width / 2, sprite.GetLocalBounds().Height / 2);
            sprite.Position = Position;
            Hitbox = sprite.GetGlobalBounds();
            collect.SoundBuffer = AssetManager.Instance.SoundBuffer[SoundEnum.Collect];
        }

        /// <summary>
        /// A carrot gives back one life up to maxlife; the other items are counted for later use.
        /// </summary>
        public override void Update(float deltaTime)
        {
            if (collected || !player.playerRect.Intersects(Hitbox))
                return;

            collected = true;
            collect.Play();
            switch (type)
            {
                case ItemType.Carrot:
                    player.life = Math.Min(player.life + 1, player.maxlife);
                    break;
                case ItemType.Boots:
                    player.collectedBoots++;
                    break;
                case ItemType.HealthPotion:
                    player.collectedHealthPotions++;
                    break;
                case ItemType.StaminaPotion:
                    player.collectedStaminaPotions++;
                    break;
            }
        }

        public override void Draw(RenderWindow window)
        {
            window.Draw(sprite);
        }
    }
}
