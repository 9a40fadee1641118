using SFML.Audio;
using SFML.Graphics;
using SFML.System;

namespace PELVENOR
{
    /// <summary>
    /// Small melee enemy that runs at the player when near and swings once the player is in its
    /// attack box. Ghoul and RatMage build on it with their own sheet and values.
    /// </summary>
    internal class Rat : Enemy
    {
        Sound Swing = new Sound();
        public override int DropChance { get; set; } = 20;
        public override float MoveSpeed { get; set; } = 70f;
        public override int life { get; set; } = 1;

        protected AnimationTypeEnemy currentAnimation = AnimationTypeEnemy.IdleRight;

        private float animationTime = 0f;
        private float animationSpeed = 8f;
        /// <summary>
        /// The player is only chased within this distance.
        /// </summary>
        private float chaseRange = 400f;
        /// <summary>
        /// The one frame of the Attack row that hurts the player.
        /// </summary>
        private int attackHitFrame = 3;

        internal Rat(Vector2f spawnPoint, Player player, LevelEditor level)
            : base(spawnPoint, player, level)
        {
            // Set here rather than in Initialize, so a subclass can replace them in its Initialize
            // before calling base.Initialize().
            texture = TextureEnum.RatEnemy;
            TILING_X = 8;
            TILING_Y = 10;
            lastDownAnimationFrame = 5;
        }

        public override void Initialize()
        {
            base.Initialize();

            // One slot per row of the sheet; SheetRow finds the row of each animation.
            frameCountPerAnimation = new int[TILING_Y];

            // idle
            frameCountPerAnimation[SheetRow(AnimationTypeEnemy.IdleRight)] = 4;
            frameCountPerAnimation[SheetRow(AnimationTypeEnemy.IdleLeft)] = 4;

            // run
            frameCountPerAnimation[SheetRow(AnimationTypeEnemy.RunRight)] = 8;
            frameCountPerAnimation[SheetRow(AnimationTypeEnemy.RunLeft)] = 8;

            // attack
            frameCountPerAnimation[SheetRow(AnimationTypeEnemy.AttackRight)] = 6;
            frameCountPerAnimation[SheetRow(AnimationTypeEnemy.AttackLeft)] = 6;

            // damage
            frameCountPerAnimation[SheetRow(AnimationTypeEnemy.TakeDamageRight)] = 3;
            frameCountPerAnimation[SheetRow(AnimationTypeEnemy.TakeDamageLeft)] = 3;

            // down
            frameCountPerAnimation[SheetRow(AnimationTypeEnemy.DownRight)] = 6;
            frameCountPerAnimation[SheetRow(AnimationTypeEnemy.DownLeft)] = 6;

            Swing.SoundBuffer = AssetManager.Instance.SoundBuffer[SoundEnum.EnemyMeleeAttack];
        }

        /// <summary>
        /// Row of the sheet holding an animation; the rat's sheet is laid out as AnimationTypeEnemy.
        /// </summary>
        protected virtual int SheetRow(AnimationTypeEnemy animation)
        {
            return (int)animation;
        }

        /// <summary>
        /// Row drawn this frame.
        /// </summary>
        protected virtual int CurrentRow => SheetRow(currentAnimation);

        /// <summary>
        /// True once the current row has played through once.
        /// </summary>
        protected bool AnimationFinished => animationTime >= frameCountPerAnimation[CurrentRow];

        /// <summary>
        /// Plays the current row again from its first frame.
        /// </summary>
        protected void RestartAnimation()
        {
            animationTime = 0f;
            animationFrame = 0;
        }

        /// <summary>
        /// The right or left variant of an animation, by direction; zero counts as left.
        /// </summary>
        private AnimationTypeEnemy Facing(AnimationTypeEnemy right, AnimationTypeEnemy left)
        {
            return direction.X > 0 ? right : left;
        }

        /// <summary>
        /// Idle row on the side the current animation faces; the Left rows come after the Right
        /// ones, starting at IdleLeft.
        /// </summary>
        private void ReturnToIdle()
        {
            if (currentAnimation >= AnimationTypeEnemy.IdleLeft)
                currentAnimation = AnimationTypeEnemy.IdleLeft;
            else
                currentAnimation = AnimationTypeEnemy.IdleRight;
        }

        protected override void MakeAnimation(float deltaTime)
        {
            animationTime += deltaTime * animationSpeed;
            int frameCount = frameCountPerAnimation[CurrentRow];

            // Idle and run loop; a swing, spell or fall holds its last frame until CheckState ends
            // it.
            if (currentState == State.Normal)
                animationFrame = (int)animationTime % frameCount;
            else
                animationFrame = Math.Min((int)animationTime, frameCount - 1);

            if (lastDownFrame)
                animationFrame = lastDownAnimationFrame;

            int spriteTilePositionX = animationFrame * sprite.TextureRect.Width;
            int spriteTilePositionY = CurrentRow * sprite.TextureRect.Height;

            sprite.TextureRect = new IntRect(spriteTilePositionX, spriteTilePositionY, sprite.TextureRect.Width, sprite.TextureRect.Height);
        }

        protected override void Attack(float deltaTime)
        {
            if (currentState == State.Normal && player.playerRect.Intersects(attack) && player.currentState != State.Dash)
            {
                currentAnimation = Facing(AnimationTypeEnemy.AttackRight, AnimationTypeEnemy.AttackLeft);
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
            if (currentState == State.Attack)
            {
                if (AnimationFinished)
                {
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
            // Only Normal moves the enemy; swinging and lying down keep it in place.
            if (currentState == State.Normal)
            {
                sprite.Position += direction * MoveSpeed * deltaTime;
                DrawPosition += direction * MoveSpeed * deltaTime;
            }
            // Set after this frame's animation: Movement picks Run again next frame while chasing,
            // so Idle only shows once the rat stops.
            if (direction.X != 0 && currentState == State.Normal)
                currentAnimation = Facing(AnimationTypeEnemy.IdleRight, AnimationTypeEnemy.IdleLeft);

            // Direction is cleared each update, so Movement must set it again before the next
            // move.
            direction.X = 0f;
            direction.Y = 0f;
        }

        protected override void Movement(float deltaTime)
        {
            // Out of chaseRange the direction stays zero from the last reset.
            float distance = Utils.Distance(player.Position, sprite.Position);
            if (distance < chaseRange)
            {
                direction = Utils.Normalize(player.Position - sprite.Position);
            }

            if (direction.X != 0 && currentState == State.Normal)
                currentAnimation = Facing(AnimationTypeEnemy.RunRight, AnimationTypeEnemy.RunLeft);
        }

        protected override void CheckDownAnimation()
        {
            currentAnimation = Facing(AnimationTypeEnemy.DownRight, AnimationTypeEnemy.DownLeft);
            // The fall starts at its first frame, so it reaches lastDownAnimationFrame and holds.
            RestartAnimation();
        }
    }
}
