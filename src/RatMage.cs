using SFML.Audio;
using SFML.Graphics;
using SFML.System;

namespace PELVENOR
{
    /// <summary>
    /// Rat that also casts: every spellIntervall seconds in Normal, with the player in range, it
    /// plays its Spell row and sends an EnergyBall at the player.
    /// </summary>
    internal class RatMage : Rat
    {
        Sound SpellSound = new Sound();
        public override int DropChance { get; set; } = 30;
        public override float MoveSpeed { get; set; } = 55f;
        public override int life { get; set; } = 1;

        private AnimationTypeMage spellAnimation = AnimationTypeMage.SpellRight;
        private List<EnergyBall> energyBalls = new List<EnergyBall>();

        private float spellIntervall = 3f;
        private float spellTimer = 0f;
        private float spellRange = 400f;
        /// <summary>
        /// Frame of the Spell row on which the ball is released.
        /// </summary>
        private int spellCastFrame = 5;
        private bool ballCast = false;

        internal RatMage(Vector2f spawnPoint, Player player, LevelEditor level)
            : base(spawnPoint, player, level) { }

        public override void Initialize()
        {
            // The mage sheet has two more rows than the rat's, one Spell row per side.
            TILING_Y = 12;
            texture = TextureEnum.RatMage;
            base.Initialize();

            // spell
            frameCountPerAnimation[(int)AnimationTypeMage.SpellRight] = 8;
            frameCountPerAnimation[(int)AnimationTypeMage.SpellLeft] = 8;

            SpellSound.SoundBuffer = AssetManager.Instance.SoundBuffer[SoundEnum.Spell];
        }

        /// <summary>
        /// The mage rows have the rat's names, with a Spell row after Attack on each side.
        /// </summary>
        protected override int SheetRow(AnimationTypeEnemy animation)
        {
            AnimationTypeMage row = animation switch
            {
                AnimationTypeEnemy.IdleRight => AnimationTypeMage.IdleRight,
                AnimationTypeEnemy.RunRight => AnimationTypeMage.RunRight,
                AnimationTypeEnemy.AttackRight => AnimationTypeMage.AttackRight,
                AnimationTypeEnemy.TakeDamageRight => AnimationTypeMage.TakeDamageRight,
                AnimationTypeEnemy.DownRight => AnimationTypeMage.DownRight,
                AnimationTypeEnemy.IdleLeft => AnimationTypeMage.IdleLeft,
                AnimationTypeEnemy.RunLeft => AnimationTypeMage.RunLeft,
                AnimationTypeEnemy.AttackLeft => AnimationTypeMage.AttackLeft,
                AnimationTypeEnemy.TakeDamageLeft => AnimationTypeMage.TakeDamageLeft,
                AnimationTypeEnemy.DownLeft => AnimationTypeMage.DownLeft,
                _ => throw new ArgumentOutOfRangeException(nameof(animation))
            };
            return (int)row;
        }

        /// <summary>
        /// While casting the Spell row is drawn; otherwise the rat's current animation.
        /// </summary>
        protected override int CurrentRow => currentState == State.Spell ? (int)spellAnimation : base.CurrentRow;

        public override void Update(float deltaTime)
        {
            base.Update(deltaTime);

            foreach (EnergyBall energyBall in energyBalls)
            {
                energyBall.Update(deltaTime);
            }
            energyBalls.RemoveAll(energyBall => !energyBall.active);
        }

        protected override void CheckState(float deltaTime)
        {
            base.CheckState(deltaTime);

            if (currentState == State.Normal)
            {
                // The countdown only runs in Normal, so swings and falls delay the next spell.
                spellTimer += deltaTime;
                if (spellTimer > spellIntervall && Utils.Distance(player.Position, sprite.Position) < spellRange)
                {
                    spellTimer = 0f;
                    currentState = State.Spell;
                    if (direction.X > 0)
                    {
                        spellAnimation = AnimationTypeMage.SpellRight;
                    }
                    else
                    {
                        spellAnimation = AnimationTypeMage.SpellLeft;
                    }
                    RestartAnimation();
                    SpellSound.Play();
                    ballCast = false;
                }
            }
            else if (currentState == State.Spell)
            {
                // One ball per spell; a fall before spellCastFrame cancels it.
                if (!ballCast && animationFrame >= spellCastFrame)
                {
                    CastEnergyBall();
                    ballCast = true;
                }
                if (AnimationFinished)
                {
                    currentState = State.Normal;
                }
            }
        }

        /// <summary>
        /// Sends a ball from the middle of the body toward the middle of the player's body.
        /// </summary>
        private void CastEnergyBall()
        {
            Vector2f start = new Vector2f(body.Left + body.Width / 2, body.Top + body.Height / 2);
            Vector2f target = new Vector2f(player.playerRect.Left + player.playerRect.Width / 2, player.playerRect.Top + player.playerRect.Height / 2);
            energyBalls.Add(new EnergyBall(start, Utils.Normalize(target - start), player));
        }

        public override void Draw(RenderWindow window)
        {
            base.Draw(window);

            foreach (EnergyBall energyBall in energyBalls)
            {
                energyBall.Draw(window);
            }
        }
    }
}
