/*
 * Drives a melee enemy that walks toward the player once they are within 700 units and runs
 * several attacks on one state machine. In Normal, a player inside the hook band starts Hook. A
 * hook that catches turns into DragTooPlayer, a fast lunge, and then into a hitting Attack.
 * Separately, CheckState starts Attack2 after 3 seconds of Normal; Spin then swaps the sprite to a
 * one-column 15-frame spin sheet, damages the player in the spin band, and restores the normal
 * sheet on the last frame. All these methods share the sprite, animationFrame, animationTime and
 * direction, so each state change resets frame and time itself.
 */
using SFML.Audio;
using SFML.Graphics;
using SFML.System;

namespace PELVENOR
{
    internal class FishBerserk : Enemy
    {
        Sound Swing = new Sound();
        public override int DropChance { get; set; } = 30;
        public override float MoveSpeed { get; set; } = 40f;
        private bool makeSpin = false;

        /// <summary>
        /// Also the row index into the normal sheet: MakeAnimation multiplies it by the frame
        /// height.
        /// </summary>
        private AnimationTypeFishBerserk currentAnimation = AnimationTypeFishBerserk.IdleRight;

        /// <summary>
        /// Grows by deltaTime * animationSpeed, so its integer part counts frames at 5 per second;
        /// state changes reset it to restart an animation at frame 0.
        /// </summary>
        private float animationTime = 0f;
        private float animationSpeed = 5f;
        /// <summary>
        /// Seconds of Normal state, counted in timerAttack, before CheckState starts the spin; the
        /// count is kept, not reset, while other states run.
        /// </summary>
        private float timeTooAttack = 3f;
        private float timerAttack = 0f;
        /// <summary>
        /// Damage band for the spin attack, rebuilt in UpdateHitBox from the sprite's current
        /// bounds, which are the spin sheet's while Attack2 runs.
        /// </summary>
        FloatRect spin;
        /// <summary>
        /// Band that both starts the hook and decides whether the hook catches the player.
        /// </summary>
        FloatRect hook;
        /// <summary>
        /// Number of frames in the spin sheet, stacked in one column; used as the modulus in
        /// MakeAnimation and as the divisor for the frame height.
        /// </summary>
        const int A_TILING_Y = 15;

        internal FishBerserk(Vector2f spawnPoint, Player player, LevelEditor level)
            : base(spawnPoint, player, level) { }

        public override void Initialize()
        {
            // The normal sheet is a 9 by 14 grid; the frame size below is the texture size divided
            // by these.
            TILING_X = 9;
            TILING_Y = 14;
            lastDownAnimationFrame = 4;
            base.Initialize();

            // Indexed by the animation enum, so it needs one slot per row of the sheet.
            frameCountPerAnimation = new int[TILING_Y];

            // idle
            frameCountPerAnimation[(int)AnimationTypeFishBerserk.IdleRight] = 4;

            // run
            frameCountPerAnimation[(int)AnimationTypeFishBerserk.RunRight] = 8;

            // attack
            frameCountPerAnimation[(int)AnimationTypeFishBerserk.AttackRight] = 8;

            // hook
            frameCountPerAnimation[(int)AnimationTypeFishBerserk.HookRight] = 9;

            // down
            frameCountPerAnimation[(int)AnimationTypeFishBerserk.DownRight] = 6;

            // damage
            frameCountPerAnimation[(int)AnimationTypeFishBerserk.GetDamageRight] = 5;

            // idle
            frameCountPerAnimation[(int)AnimationTypeFishBerserk.IdleLeft] = 4;

            // run
            frameCountPerAnimation[(int)AnimationTypeFishBerserk.RunLeft] = 8;

            // attack
            frameCountPerAnimation[(int)AnimationTypeFishBerserk.AttackLeft] = 8;

            // hook
            frameCountPerAnimation[(int)AnimationTypeFishBerserk.HookLeft] = 9;

            // down
            frameCountPerAnimation[(int)AnimationTypeFishBerserk.DownLeft] = 6;

            // damage
            frameCountPerAnimation[(int)AnimationTypeFishBerserk.GetDamageLeft] = 5;
            Swing.SoundBuffer = AssetManager.Instance.SoundBuffer[SoundEnum.EnemyMeleeAttack];
            sprite = new Sprite(AssetManager.Instance.Textures[TextureEnum.FishBerserk]);
            // Starts on the first frame of the first row; width and height stay fixed afterwards
            // and MakeAnimation only moves the rectangle across the sheet.
            sprite.TextureRect = new IntRect(0, 0, (int)AssetManager.Instance.Textures[TextureEnum.FishBerserk].Size.X / TILING_X, (int)AssetManager.Instance.Textures[TextureEnum.FishBerserk].Size.Y / TILING_Y);
            sprite.Scale = scale;
            sprite.Position = spawnPoint;
            Position = sprite.Position;
            // Origin is centered horizontally and two thirds down the frame, so positions refer to
            // that point rather than the top-left corner.
            sprite.Origin = new Vector2f(sprite.TextureRect.Width / 2, sprite.TextureRect.Height / 1.5f);

            // DrawPosition sits half a frame height below the sprite position and is moved in step
            // with it in UpdateMovement.
            DrawPosition = new Vector2f(sprite.Position.X, sprite.Position.Y + sprite.TextureRect.Height / 2);


        }

        public override void Update(float deltaTime)
        {
            // Spin runs before base.Update, so the sprite swap and the spin damage check happen
            // ahead of the rest of this tick's update.
            Spin(deltaTime);


            base.Update(deltaTime);
        }

        protected override void MakeAnimation(float deltaTime)
        {
            // Example: at 5 frames per second, animationTime reaches 3.0 after 0.6 s, giving frame
            // 3; the modulus wraps it, so an 8-frame run loops 0 to 7.
            animationTime += deltaTime * animationSpeed;
            if (currentState != State.Attack2)
            {
                animationFrame = (int)animationTime % frameCountPerAnimation[(int)currentAnimation];
            }
            else if (currentState == State.Attack2)
            {
                // The spin uses its own 15-frame count instead of the per-animation counts;
                // animationTime 14.2, for example, gives frame 14, the frame Spin waits for.
                animationFrame = (int)animationTime % A_TILING_Y;
            }
            // Once the down animation has reached its hold frame, the display stays on frame 4
            // until CheckState clears lastDownFrame.
            if (lastDownFrame)
                animationFrame = lastDownAnimationFrame;
            if (currentState != State.Attack2)
            {
                // Normal sheet: the column is the frame and the row is the animation enum value.
                int spriteTilePositionX = animationFrame * sprite.TextureRect.Width;
                int spriteTilePositionY = (int)currentAnimation * sprite.TextureRect.Height;

                sprite.TextureRect = new IntRect(spriteTilePositionX, spriteTilePositionY, sprite.TextureRect.Width, sprite.TextureRect.Height);
            }
            else if (currentState == State.Attack2)
            {
                // Spin sheet: it has a single column, so only the row moves with the frame.
                int spriteTilePositionY = animationFrame * sprite.TextureRect.Height;

                sprite.TextureRect = new IntRect(0, spriteTilePositionY, sprite.TextureRect.Width, sprite.TextureRect.Height);
            }
        }
        private void Spin(float deltaTime)
        {
            if (currentState == State.Attack2)
            {
                // Kept so that the new sprite is placed where the old one stood.
                Vector2f position = sprite.Position;

                // makeSpin is set only when CheckState enters Attack2, so the texture swap happens
                // once per spin and not on every tick.
                if (makeSpin)
                {
                    sprite = new Sprite(AssetManager.Instance.Textures[TextureEnum.FishBerserkAttack]);
                    // Full texture width by one fifteenth of its height, because the spin sheet
                    // has a single column.
                    sprite.TextureRect = new IntRect(0, 0, (int)AssetManager.Instance.Textures[TextureEnum.FishBerserkAttack].Size.X, (int)AssetManager.Instance.Textures[TextureEnum.FishBerserkAttack].Size.Y / A_TILING_Y);
                    sprite.Scale = scale;
                    sprite.Position = position;
                    sprite.Origin = new Vector2f(sprite.TextureRect.Width / 2, sprite.TextureRect.Height / 1.5f);

                    DrawPosition = new Vector2f(sprite.Position.X, sprite.Position.Y + sprite.TextureRect.Height / 2);
                }
                makeSpin = false;

                // Frames 0 to 3 do no harm; from frame 4 on, a player inside the spin band takes 2
                // damage on each call.
                if (player.playerRect.Intersects(spin) && animationFrame > 3)
                    player.getDamage(deltaTime, 2);

                // Frame 14 is the last of 15, about 2.8 s after the spin starts at 5 frames per
                // second; the normal sheet is restored before the state returns to Normal.
                if (animationFrame == 14)
                {
                    InitializeNormal();
                    currentState = State.Normal;
                }
            }
        }

        public override void UpdateHitBox()
        {
            base.UpdateHitBox();

            // Example: bounds 300 tall at Top 0 give a band 100 tall from 150 to 250. The spin
            // band is also trimmed by 50 on each side, while the hook band keeps the full width.
            spin = sprite.GetGlobalBounds();
            spin.Height = spin.Height / 3;
            spin.Top += spin.Height * 1.5f;
            spin.Width = spin.Width - 100;
            spin.Left += 50;

            hook = sprite.GetGlobalBounds();
            hook.Height = hook.Height / 3;
            hook.Top += hook.Height * 1.5f;
        }
        protected override void Attack(float deltaTime)
        {
            // Hook starts only from Normal and never against a dashing player; the facing comes
            // from direction.X, and a value of 0 chooses left.
            if (currentState == State.Normal && player.playerRect.Intersects(hook)
                && player.currentState != State.Dash && currentState != State.Attack)
            {
                if (direction.X > 0)
                {
                    currentAnimation = AnimationTypeFishBerserk.HookRight;
                }
                else
                {
                    currentAnimation = AnimationTypeFishBerserk.HookLeft;
                }
                animationFrame = 0;
                animationTime = 0f;
                currentState = State.Hook;
            }

            // The player must still be in the band on frame 4, the only value between 3 and 5, for
            // the hook to catch; otherwise the hook ends on frame 8, the last of its 9.
            if (player.playerRect.Intersects(hook) && animationFrame > 3 && animationFrame < 5 && currentState == State.Hook)
            {
                currentState = State.DragTooPlayer;
                animationFrame = 0;
                animationTime = 0f;
            }
            else if (animationFrame == 8 && currentState == State.Hook)
            {
                currentState = State.Normal;
                animationFrame = 0;
            }
            // While dragging, the hook animation keeps running. Direction is scaled in place, so
            // UpdateMovement moves at 5 times MoveSpeed, which is 200 units per second for a
            // normalized direction. Frame 7 then switches to the hitting attack.
            if (currentState == State.DragTooPlayer)
            {
                direction.X *= 5;
                direction.Y *= 5;
                if (animationFrame == 7)
                {
                    currentState = State.Attack;
                    if (direction.X > 0)
                    {
                        currentAnimation = AnimationTypeFishBerserk.AttackRight;
                    }
                    else
                    {
                        currentAnimation = AnimationTypeFishBerserk.AttackLeft;
                    }
                    animationFrame = 0;
                    animationTime = 0f;
                }
            }
            // Damage lands on every call while frame 3 shows and the player overlaps the inherited
            // attack rectangle.
            if (player.playerRect.Intersects(attack) && animationFrame == 3 && currentState == State.Attack)
                player.getDamage(deltaTime, attackdamage);

        }

        protected override void CheckState(float deltaTime)
        {
            // timerAttack grows only in Normal; after more than 3 s it starts the spin and sets
            // makeSpin so that Spin swaps the texture.
            if (currentState == State.Normal)
            {
                timerAttack += deltaTime;
                if (timerAttack > timeTooAttack)
                {
                    timerAttack = 0f;
                    animationFrame = 0;
                    animationTime = 0f;
                    currentState = State.Attack2;
                    makeSpin = true;

                }
            }
            if (currentState == State.Attack)
            {
                // The 8-frame attack returns to Normal once the frame passes 4.
                if (animationFrame > 4)
                {
                    currentState = State.Normal;
                    animationFrame = 0;
                }
            }
            // Time spent down is counted here; reaching the hold frame pins the animation, and
            // after isDown seconds a living enemy returns to Normal.
            if (currentState == State.Down)
            {
                timer += deltaTime;
                if (animationFrame == lastDownAnimationFrame)
                    lastDownFrame = true;
                if (timer > isDown)
                {
                    if (alive)
                    {
                        currentState = State.Normal;
                        lastDownFrame = false;
                        timer = 0f;
                    }
                }
            }
        }

        /// <summary>
        /// Restores the normal sheet at the same spot after the spin; the rectangle sits on the
        /// first frame until MakeAnimation picks the row for currentAnimation.
        /// </summary>
        private void InitializeNormal()
        {
            Vector2f position = sprite.Position;

            sprite = new Sprite(AssetManager.Instance.Textures[TextureEnum.FishBerserk]);
            sprite.TextureRect = new IntRect(0, 0, (int)AssetManager.Instance.Textures[TextureEnum.FishBerserk].Size.X / TILING_X, (int)AssetManager.Instance.Textures[TextureEnum.FishBerserk].Size.Y / TILING_Y);
            sprite.Scale = scale;
            sprite.Position = position;
            sprite.Origin = new Vector2f(sprite.TextureRect.Width / 2, sprite.TextureRect.Height / 1.5f);
            DrawPosition = new Vector2f(sprite.Position.X, sprite.Position.Y + sprite.TextureRect.Height / 2);

        }
        protected override void UpdateMovement(float deltaTime)
        {
            // Only Normal and DragTooPlayer move; Hook, Attack, Attack2 and Down leave the
            // position unchanged.
            if (currentState == State.Normal || currentState == State.DragTooPlayer)
            {
                sprite.Position += direction * MoveSpeed * deltaTime;
                DrawPosition += direction * MoveSpeed * deltaTime;
            }
            // Both this method and Movement write currentAnimation in Normal, so whichever runs
            // later in a tick decides between idle and run.
            if (direction.X > 0 && currentState == State.Normal)
            {
                currentAnimation = AnimationTypeFishBerserk.IdleRight;
            }
            else if (direction.X < 0 && currentState == State.Normal)
            {
                currentAnimation = AnimationTypeFishBerserk.IdleLeft;
            }
            // direction is cleared after each move, so the enemy stops unless Movement sets it
            // again; beyond 700 units it therefore stays put.
            direction.X = 0f;
            direction.Y = 0f;

        }

        protected override void Movement(float deltaTime)
        {
            float distance = Utils.Distance(player.Position, Position);
            if (distance < 700)
            {
                // The aim is normalized, so the speed depends only on MoveSpeed and not on the
                // distance to the player.
                direction = Utils.Normalize(player.Position - sprite.Position);
            }

            if (direction.X > 0 && currentState == State.Normal)
            {
                currentAnimation = AnimationTypeFishBerserk.RunRight;
            }
            else if (direction.X < 0 && currentState == State.Normal)
            {
                currentAnimation = AnimationTypeFishBerserk.RunLeft;
            }
        }
        /// <summary>
        /// A direction.X of exactly 0 picks the left-facing down animation.
        /// </summary>
        protected override void CheckDownAnimation()
        {
            if (direction.X > 0)
            {
                currentAnimation = AnimationTypeFishBerserk.DownRight;
            }
            else
            {
                currentAnimation = AnimationTypeFishBerserk.DownLeft;
            }
        }
    }
}
