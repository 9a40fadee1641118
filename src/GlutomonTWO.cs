using SFML.Audio;
using SFML.Graphics;
using SFML.System;

namespace PELVENOR
{
    /// <summary>
    /// Second Glutomon stage: stands up where the first stage fell, chases and swings at the
    /// player and heals itself while hurt. Its death makes the spawner create GlutomonTHREE.
    /// </summary>
    internal class GlutomonTWO : Enemy
    {
        private AnimationTypeGutomonStateTwo currentAnimation = AnimationTypeGutomonStateTwo.StandUpRight;
        Sound Swing = new Sound();

        private float animationTime = 0f;
        private float animationSpeed = 6f;

        public override float MoveSpeed { get; set; } = 100f;
        public override int life { get; set; } = 3;

        /// <summary>
        /// Life at the start; healing never goes above it.
        /// </summary>
        private int maxLife;
        private float healIntervall = 6f;
        private float healTimer = 0f;
        /// <summary>
        /// The one frame of the Attack row that hurts the player.
        /// </summary>
        private int attackHitFrame = 3;

        internal GlutomonTWO(Vector2f spawnPoint, Player player, LevelEditor level)
            : base(spawnPoint, player, level)
        { }

        public override void Initialize()
        {
            TILING_X = 8;
            TILING_Y = 14;
            lastDownAnimationFrame = 5;
            texture = TextureEnum.GlutomonTWO;
            base.Initialize();

            frameCountPerAnimation = new int[TILING_Y];

            // standup
            frameCountPerAnimation[(int)AnimationTypeGutomonStateTwo.StandUpRight] = 5;

            // idle
            frameCountPerAnimation[(int)AnimationTypeGutomonStateTwo.IdleRight] = 6;

            // run
            frameCountPerAnimation[(int)AnimationTypeGutomonStateTwo.RunRight] = 8;

            // attack
            frameCountPerAnimation[(int)AnimationTypeGutomonStateTwo.AttackRight] = 6;

            // heal
            frameCountPerAnimation[(int)AnimationTypeGutomonStateTwo.HealRight] = 8;

            // damage
            frameCountPerAnimation[(int)AnimationTypeGutomonStateTwo.DamageRight] = 4;

            // down
            frameCountPerAnimation[(int)AnimationTypeGutomonStateTwo.DownRight] = 6;

            // standup
            frameCountPerAnimation[(int)AnimationTypeGutomonStateTwo.StandupLeft] = 5;

            // idle
            frameCountPerAnimation[(int)AnimationTypeGutomonStateTwo.IdleLeft] = 6;

            // run
            frameCountPerAnimation[(int)AnimationTypeGutomonStateTwo.RunLeft] = 8;

            // attack
            frameCountPerAnimation[(int)AnimationTypeGutomonStateTwo.AttackLeft] = 6;

            // heal
            frameCountPerAnimation[(int)AnimationTypeGutomonStateTwo.HealLeft] = 8;

            // damage
            frameCountPerAnimation[(int)AnimationTypeGutomonStateTwo.DamageLeft] = 4;

            // down
            frameCountPerAnimation[(int)AnimationTypeGutomonStateTwo.DownLeft] = 6;

            Swing.SoundBuffer = AssetManager.Instance.SoundBuffer[SoundEnum.EnemyMeleeAttack];

            maxLife = life;

            // It enters by standing up, facing the player.
            currentState = State.StandUp;
            if (player.Position.X > spawnPoint.X)
            {
                currentAnimation = AnimationTypeGutomonStateTwo.StandUpRight;
            }
            else
            {
                currentAnimation = AnimationTypeGutomonStateTwo.StandupLeft;
            }
        }

        /// <summary>
        /// True once the current row has played through once.
        /// </summary>
        private bool AnimationFinished => animationTime >= frameCountPerAnimation[(int)currentAnimation];

        /// <summary>
        /// Plays the current row again from its first frame.
        /// </summary>
        private void RestartAnimation()
        {
            animationTime = 0f;
            animationFrame = 0;
        }

        /// <summary>
        /// Idle row on the side the current animation faces; the Left rows come after the Right
        /// ones, starting at StandupLeft.
        /// </summary>
        private void ReturnToIdle()
        {
            if (currentAnimation >= AnimationTypeGutomonStateTwo.StandupLeft)
                currentAnimation = AnimationTypeGutomonStateTwo.IdleLeft;
            else
                currentAnimation = AnimationTypeGutomonStateTwo.IdleRight;
        }

        protected override void MakeAnimation(float deltaTime)
        {
            animationTime += deltaTime * animationSpeed;
            int frameCount = frameCountPerAnimation[(int)currentAnimation];

            // Idle and run loop; every other row holds its last frame until CheckState ends it.
            if (currentState == State.Normal)
                animationFrame = (int)animationTime % frameCount;
            else
                animationFrame = Math.Min((int)animationTime, frameCount - 1);

            if (lastDownFrame)
                animationFrame = lastDownAnimationFrame;

            int spriteTilePositionX = animationFrame * sprite.TextureRect.Width;
            int spriteTilePositionY = (int)currentAnimation * sprite.TextureRect.Height;

            sprite.TextureRect = new IntRect(spriteTilePositionX, spriteTilePositionY, sprite.TextureRect.Width, sprite.TextureRect.Height);
        }

        protected override void Attack(float deltaTime)
        {
            if (currentState == State.Normal && player.playerRect.Intersects(attack) && player.currentState != State.Dash)
            {
                if (direction.X > 0)
                {
                    currentAnimation = AnimationTypeGutomonStateTwo.AttackRight;
                }
                else
                {
                    currentAnimation = AnimationTypeGutomonStateTwo.AttackLeft;
                }
                currentState = State.Attack;
                RestartAnimation();
                // Played once, when the swing starts.
                Swing.Play();
            }

            // Damage is dealt only on one frame of the swing.
            if (player.playerRect.Intersects(attack) && animationFrame == attackHitFrame && currentState == State.Attack)
                player.getDamage(deltaTime, attackdamage);
        }

        protected override void CheckState(float deltaTime)
        {
            if (currentState == State.StandUp || currentState == State.Attack)
            {
                if (AnimationFinished)
                {
                    currentState = State.Normal;
                    ReturnToIdle();
                }
            }
            if (currentState == State.Normal)
            {
                // The countdown only runs in Normal, so swings and falls delay the next heal; at
                // full life the interval passes without one.
                healTimer += deltaTime;
                if (healTimer > healIntervall)
                {
                    healTimer = 0f;
                    if (life < maxLife)
                    {
                        if (direction.X > 0)
                        {
                            currentAnimation = AnimationTypeGutomonStateTwo.HealRight;
                        }
                        else
                        {
                            currentAnimation = AnimationTypeGutomonStateTwo.HealLeft;
                        }
                        currentState = State.Heal;
                        RestartAnimation();
                    }
                }
            }
            if (currentState == State.Heal)
            {
                // The life comes back at the end of the row, so a knock-down during the heal
                // cancels it.
                if (AnimationFinished)
                {
                    life++;
                    currentState = State.Normal;
                    ReturnToIdle();
                }
            }
            if (currentState == State.Down)
            {
                timer += deltaTime;
                if (animationFrame == lastDownAnimationFrame)
                    lastDownFrame = true;
                // A dead enemy stays down; only a living one recovers and resets the down timer.
                if (timer > isDown)
                {
                    if (alive)
                    {
                        currentState = State.Normal;
                        lastDownFrame = false;
                        timer = 0f;
                        ReturnToIdle();
                    }
                }
            }
        }

        protected override void UpdateMovement(float deltaTime)
        {
            if (currentState == State.Normal)
            {
                sprite.Position += direction * MoveSpeed * deltaTime;
                DrawPosition += direction * MoveSpeed * deltaTime;
            }
            // Spawner.UpdateGlutomon reads direction after the fatal update to face GlutomonTHREE,
            // so it is only cleared while alive.
            if (alive)
            {
                direction.X = 0f;
                direction.Y = 0f;
            }
        }

        protected override void Movement(float deltaTime)
        {
            direction = Utils.Normalize(player.Position - sprite.Position);

            if (direction.X > 0 && currentState == State.Normal)
            {
                currentAnimation = AnimationTypeGutomonStateTwo.RunRight;
            }
            else if (direction.X < 0 && currentState == State.Normal)
            {
                currentAnimation = AnimationTypeGutomonStateTwo.RunLeft;
            }
        }

        protected override void CheckDownAnimation()
        {
            if (direction.X > 0)
            {
                currentAnimation = AnimationTypeGutomonStateTwo.DownRight;
            }
            else
            {
                currentAnimation = AnimationTypeGutomonStateTwo.DownLeft;
            }
            // The fall starts at its first frame, so it reaches lastDownAnimationFrame and holds.
            RestartAnimation();
        }
    }
}
