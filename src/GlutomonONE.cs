/*
 * Drives an enemy that runs away from the player and does no attacking of its own. Movement aims
 * at the player and UpdateMovement subtracts that aim, so the enemy moves away at 160 units per
 * second. CheckWall turns any crossing of the level border into a Bounce state with a reflected
 * direction, which CheckState applies for 0.7 s. GetDamage handles the defeat path: a dash knocks
 * it Down, jumps on it while down cost life, and at zero life it plays StandUp briefly before
 * alive is cleared.
 */
using SFML.Graphics;
using SFML.System;


namespace PELVENOR
{
    internal class GlutomonONE : Enemy
    {
        private AnimationTypeGutomonStateOne currentAnimationONE = AnimationTypeGutomonStateOne.IdleRight;


        private float animationTime = 0f;
        private float animationSpeed = 6;

        public override float MoveSpeed { get; set; } = 160f;
        /// <summary>
        /// Reflected direction chosen by CheckWall; it is zeroed when the bounce ends.
        /// </summary>
        Vector2f bounce = new Vector2f(0, 0);
        /// <summary>
        /// Seconds a Bounce lasts, counted in bounceTimer from the last wall contact.
        /// </summary>
        private float bounceIntervall = 0.7f;
        private float bounceTimer = 0f;

        internal GlutomonONE(Vector2f spawnPoint, Player player, LevelEditor level)
            : base(spawnPoint, player, level)
        { }

        public override void Initialize()
        {
            TILING_X = 8;
            TILING_Y = 10;
            lastDownAnimationFrame = 3;
            texture = TextureEnum.GlutomonONE;
            base.Initialize();

            // Sized to the row count, although MakeAnimation in this class does not read these
            // counts.
            frameCountPerAnimation = new int[TILING_Y];

            // idle
            frameCountPerAnimation[(int)AnimationTypeGutomonStateOne.IdleRight] = 8;

            // run
            frameCountPerAnimation[(int)AnimationTypeGutomonStateOne.RunRight] = 8;

            // down
            frameCountPerAnimation[(int)AnimationTypeGutomonStateOne.DownRight] = 8;

            // attack
            frameCountPerAnimation[(int)AnimationTypeGutomonStateOne.AttackRight] = 4;

            // damage
            frameCountPerAnimation[(int)AnimationTypeGutomonStateOne.DamageRight] = 4;

            // idle
            frameCountPerAnimation[(int)AnimationTypeGutomonStateOne.IdleLeft] = 8;

            // run
            frameCountPerAnimation[(int)AnimationTypeGutomonStateOne.RunLeft] = 8;

            // down
            frameCountPerAnimation[(int)AnimationTypeGutomonStateOne.DownLeft] = 8;

            // attack
            frameCountPerAnimation[(int)AnimationTypeGutomonStateOne.AttackLeft] = 4;

            // damage
            frameCountPerAnimation[(int)AnimationTypeGutomonStateOne.DamageLeft] = 4;

        }

        protected override void MakeAnimation(float deltaTime)
        {
            animationTime += deltaTime * animationSpeed;
            // Frames wrap at TILING_X, so every row plays all 8 columns whatever its entry in
            // frameCountPerAnimation; at 6 frames per second one cycle takes about 1.33 s.
            animationFrame = (int)animationTime % TILING_X;

            // Held on frame 3 once lastDownFrame is set.
            if (lastDownFrame)
                animationFrame = lastDownAnimationFrame;

            int spriteTilePositionX = animationFrame * sprite.TextureRect.Width;
            int spriteTilePositionY = (int)currentAnimationONE * sprite.TextureRect.Height;

            sprite.TextureRect = new IntRect(spriteTilePositionX, spriteTilePositionY, sprite.TextureRect.Width, sprite.TextureRect.Height);
        }

        public void CheckWall(LevelEditor level, float deltaTime)
        {
            // The body is checked against all four border sides. Any overlap starts a bounce, and
            // the check repeats on every call, so bounceTimer keeps restarting while the body is
            // still outside.
            if (body.Top < level.levelBorder.Top ||
                body.Left < level.levelBorder.Left ||
                body.Top + body.Height > level.levelBorder.Top + level.levelBorder.Height ||
                body.Left + body.Width > level.levelBorder.Left + level.levelBorder.Width)
            {
                currentState = State.Bounce;
                bounceTimer = 0;

                // Only the first matching side is reflected, in the order top, left, bottom,
                // right, so in a corner just one component flips. Example: direction (0.6, 0.8)
                // past the top gives bounce (0.6, -0.8), and the subtraction in UpdateMovement
                // moves the enemy by (-96, 128) per second at speed 160, back down from the top
                // edge.
                if (body.Top < level.levelBorder.Top)
                {
                    bounce.X = direction.X;
                    bounce.Y = -direction.Y;
                }
                else if (body.Left < level.levelBorder.Left)
                {
                    bounce.X = -direction.X;
                    bounce.Y = direction.Y;
                }
                else if (body.Top + body.Height > level.levelBorder.Top + level.levelBorder.Height)
                {
                    bounce.X = direction.X;
                    bounce.Y = -direction.Y;
                }
                else if (body.Left + body.Width > level.levelBorder.Left + level.levelBorder.Width)
                {
                    bounce.X = -direction.X;
                    bounce.Y = direction.Y;
                }
            }
        }
        protected override void GetDamage(float deltaTime)
        {
            // A dash that overlaps the body knocks the enemy down from any state except Down;
            // timer starts counting here.
            if (currentState != State.Down && player.dashRect.Intersects(body) && player.currentState == State.Dash)
            {
                CheckDownAnimation();
                currentState = State.Down;
                animationFrame = 0;
                timer += deltaTime;
            }

            // While down, each call with the jump hitbox on the down rectangle removes one life.
            // Reaching exactly 0 switches to StandUp, which skips the Down timing below.
            if (currentState == State.Down && player.jumpRect.Intersects(down) && player.jumpHitBoxActive)
            {
                life--;
                if (life == 0)
                {
                    animationFrame = 0;
                    currentState = State.StandUp;
                    if (direction.X > 0)
                    {
                        currentAnimationONE = AnimationTypeGutomonStateOne.DownRight;
                    }
                    else if (direction.X < 0)
                    {
                        currentAnimationONE = AnimationTypeGutomonStateOne.DownLeft;
                    }
                }
            }

            if (currentState == State.Down)
            {
                timer += deltaTime;
                // Reaching frame 4 sets lastDownFrame, after which MakeAnimation holds frame 3,
                // the value of lastDownAnimationFrame.
                if (animationFrame == 4)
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
            // StandUp ends the enemy once the frame passes 2. If lastDownFrame is still set, the
            // frame is pinned at 3, so this follows right after the next MakeAnimation.
            if (currentState == State.StandUp && animationFrame > 2)
                alive = false;
        }
        protected override void UpdateMovement(float deltaTime)
        {
            if (currentState == State.Normal)
            {
                // Subtracts the aim toward the player, so both Normal and Bounce move away from
                // where direction points.
                sprite.Position -= direction * MoveSpeed * deltaTime;
                DrawPosition -= direction * MoveSpeed * deltaTime;
            }
            else if (currentState == State.Bounce)
            {
                sprite.Position -= direction * MoveSpeed * deltaTime;
                DrawPosition -= direction * MoveSpeed * deltaTime;
            }
            // Facing is mirrored to match the flight: a player on the left means the enemy moves
            // and faces right.
            if (direction.X < 0 && currentState == State.Normal)
            {
                currentAnimationONE = AnimationTypeGutomonStateOne.IdleRight;
            }
            else if (direction.X > 0 && currentState == State.Normal)
            {
                currentAnimationONE = AnimationTypeGutomonStateOne.IdleLeft;
            }
            // Cleared on each call; Movement recomputes it from the player position on the next
            // tick.
            direction.X = 0f;
            direction.Y = 0f;
        }
        protected override void CheckState(float deltaTime)
        {
            if (currentState == State.Bounce)
            {
                // While bouncing, the reflected direction replaces the aim; after 0.7 s without
                // new wall contact the state returns to Normal.
                direction = bounce;
                bounceTimer += deltaTime;

                if (bounceTimer > bounceIntervall)
                {
                    currentState = State.Normal;
                    bounce.X = 0;
                    bounce.Y = 0;
                }
            }
        }
        /// <summary>
        /// Left empty, so this class adds no attack step.
        /// </summary>
        protected override void Attack(float deltaTime)
        {
        }

        protected override void Movement(float deltaTime)
        {

            // Aims on every tick with no distance limit, then checks the border against the new
            // aim.
            direction = Utils.Normalize(player.Position - sprite.Position);

            if (direction.X < 0 && currentState == State.Normal)
            {
                currentAnimationONE = AnimationTypeGutomonStateOne.RunRight;
            }
            else if (direction.X > 0 && currentState == State.Normal)
            {
                currentAnimationONE = AnimationTypeGutomonStateOne.RunLeft;
            }
            CheckWall(level, deltaTime);

        }
        protected override void CheckDownAnimation()
        {
            // A direction.X of 0 selects the left-facing down animation.
            if (direction.X > 0)
            {
                currentAnimationONE = AnimationTypeGutomonStateOne.DownRight;
            }
            else
            {
                currentAnimationONE = AnimationTypeGutomonStateOne.DownLeft;
            }
        }
    }

}
