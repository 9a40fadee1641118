using SFML.Audio;
using SFML.Graphics;
using SFML.System;
using SFML.Window;

namespace PELVENOR
{
    /// <summary>
    /// The character the player steers: it moves in four directions inside the level border,
    /// jumps onto downed enemies, dashes through enemies to knock them down and drinks the potions
    /// it has collected.
    /// </summary>
    class Player : GameObject
    {
        public const int MaxStamina = 100;

        public Vector2f spawnPoint;
        public LevelEditor level;
        public Sprite sprite;
        public State currentState = State.Normal;

        public FloatRect playerRect;
        public FloatRect dashRect;
        public FloatRect jumpRect;
        /// <summary>
        /// True only on the frame a jump lands, so one jump takes one life from a downed enemy.
        /// </summary>
        public bool jumpHitBoxActive = false;

        public int life = 5;
        public int maxlife = 5;
        public int stamina = MaxStamina;
        public int collectedHealthPotions = 0;
        public int collectedStaminaPotions = 0;
        public int collectedBoots = 0;
        /// <summary>
        /// Becomes false once the death animation has played to its end.
        /// </summary>
        public bool alive = true;

        public float MoveSpeed = 100f;
        private float bootsSpeedFactor = 1.5f;
        private float dashSpeed = 350f;
        private float dashDuration = 0.25f;
        private int dashCost = 30;
        private float jumpDuration = 0.6f;
        private float damageDuration = 0.3f;
        /// <summary>
        /// After a hit the player cannot be hurt again for this long, so one attack that overlaps
        /// for several frames takes life once.
        /// </summary>
        private float invulnerableDuration = 1f;
        private float invulnerableTimer = 0f;
        /// <summary>
        /// Stamina per second; the fraction is kept so that small frames still refill.
        /// </summary>
        private float staminaRefill = 20f;
        private float staminaFraction = 0f;
        private float stateTimer = 0f;

        private Vector2f direction = new Vector2f(0f, 0f);
        private Vector2f dashDirection = new Vector2f(1f, 0f);
        private bool facingRight = true;

        private const int TILING_X = 8;
        private const int TILING_Y = 14;
        private int[] frameCountPerAnimation = new int[TILING_Y];
        private AnimationType currentAnimation = AnimationType.IdleRight;
        private float animationTime = 0f;
        private float animationSpeed = 10f;
        private int animationFrame = 0;

        private Sound jumpSound = new Sound();
        private Sound landSound = new Sound();
        private Sound dashSound = new Sound();
        private Sound damageSound = new Sound();

        public Player(Vector2f spawnPoint, LevelEditor level)
        {
            this.spawnPoint = spawnPoint;
            this.level = level;
        }

        /// <summary>
        /// Places the player at its spawn point; life, stamina and items are kept, so the next
        /// level calls this again.
        /// </summary>
        public override void Initialize()
        {
            Texture texture = AssetManager.Instance.Textures[TextureEnum.Player];
            sprite = new Sprite(texture);
            sprite.TextureRect = new IntRect(0, 0, (int)texture.Size.X / TILING_X, (int)texture.Size.Y / TILING_Y);
            sprite.Scale = new Vector2f(2f, 2f);
            sprite.Origin = new Vector2f(sprite.TextureRect.Width / 2, sprite.TextureRect.Height / 1.5f);
            sprite.Position = spawnPoint;
            Position = sprite.Position;
            currentState = State.Normal;

            frameCountPerAnimation[(int)AnimationType.IdleRight] = 4;
            frameCountPerAnimation[(int)AnimationType.IdleLeft] = 4;
            frameCountPerAnimation[(int)AnimationType.RunRight] = 8;
            frameCountPerAnimation[(int)AnimationType.RunLeft] = 8;
            frameCountPerAnimation[(int)AnimationType.SlideRight] = 4;
            frameCountPerAnimation[(int)AnimationType.SlideLeft] = 4;
            frameCountPerAnimation[(int)AnimationType.JumpRight] = 8;
            frameCountPerAnimation[(int)AnimationType.JumpLeft] = 8;
            frameCountPerAnimation[(int)AnimationType.DamageRight] = 4;
            frameCountPerAnimation[(int)AnimationType.DamageLeft] = 4;
            frameCountPerAnimation[(int)AnimationType.DeathRight1] = 8;
            frameCountPerAnimation[(int)AnimationType.DeathRight2] = 8;
            frameCountPerAnimation[(int)AnimationType.DeathLeft1] = 8;
            frameCountPerAnimation[(int)AnimationType.DeathLeft2] = 8;

            jumpSound.SoundBuffer = AssetManager.Instance.SoundBuffer[SoundEnum.Jump];
            landSound.SoundBuffer = AssetManager.Instance.SoundBuffer[SoundEnum.Land];
            dashSound.SoundBuffer = AssetManager.Instance.SoundBuffer[SoundEnum.Dash];
            damageSound.SoundBuffer = AssetManager.Instance.SoundBuffer[SoundEnum.GetDamage];
            UpdateHitBox();
        }

        public override void Update(float deltaTime)
        {
            // The jump box only counts on the frame of landing, set again below when it happens.
            jumpHitBoxActive = false;
            if (invulnerableTimer > 0)
                invulnerableTimer -= deltaTime;
            RefillStamina(deltaTime);

            if (currentState != State.Death)
            {
                ReadInput();
                CheckState(deltaTime);
                Move(deltaTime);
            }
            UpdateHitBox();
            MakeAnimation(deltaTime);
            Position = sprite.Position;
        }

        /// <summary>
        /// Takes life unless the player was hit a moment ago or is dashing, which enemies do not
        /// swing at either; at no life it starts dying.
        /// </summary>
        public void getDamage(float deltaTime, int damage)
        {
            if (invulnerableTimer > 0 || currentState == State.Dash || currentState == State.Death)
                return;

            life -= damage;
            invulnerableTimer = invulnerableDuration;
            damageSound.Play();
            stateTimer = 0f;
            animationTime = 0f;
            if (life <= 0)
            {
                life = 0;
                currentState = State.Death;
                currentAnimation = facingRight ? AnimationType.DeathRight1 : AnimationType.DeathLeft1;
            }
            else
            {
                currentState = State.Damage;
            }
        }

        private void ReadInput()
        {
            InputManager input = InputManager.Instance;
            direction = new Vector2f(0f, 0f);
            if (input.IsKeyDown(Keyboard.Key.W) || input.IsKeyDown(Keyboard.Key.Up))
                direction.Y -= 1;
            if (input.IsKeyDown(Keyboard.Key.S) || input.IsKeyDown(Keyboard.Key.Down))
                direction.Y += 1;
            if (input.IsKeyDown(Keyboard.Key.A) || input.IsKeyDown(Keyboard.Key.Left))
                direction.X -= 1;
            if (input.IsKeyDown(Keyboard.Key.D) || input.IsKeyDown(Keyboard.Key.Right))
                direction.X += 1;
            direction = Utils.Normalize(direction);
            if (direction.X != 0)
                facingRight = direction.X > 0;

            if (input.IsKeyPressed(Keyboard.Key.Num1) && collectedHealthPotions > 0)
            {
                collectedHealthPotions--;
                life = maxlife;
            }
            if (input.IsKeyPressed(Keyboard.Key.Num2) && collectedStaminaPotions > 0)
            {
                collectedStaminaPotions--;
                stamina = MaxStamina;
            }

            if (currentState != State.Normal)
                return;
            if (input.IsKeyPressed(Keyboard.Key.Space))
            {
                currentState = State.isJumping;
                stateTimer = 0f;
                animationTime = 0f;
                jumpSound.Play();
            }
            // A dash without enough stamina is refused.
            else if (input.IsKeyPressed(Keyboard.Key.LShift) && stamina >= dashCost)
            {
                currentState = State.Dash;
                stamina -= dashCost;
                stateTimer = 0f;
                animationTime = 0f;
                if (direction.X != 0 || direction.Y != 0)
                    dashDirection = direction;
                else
                    dashDirection = new Vector2f(facingRight ? 1f : -1f, 0f);
                dashSound.Play();
            }
        }

        /// <summary>
        /// Ends a jump, dash or hit once its time is up.
        /// </summary>
        private void CheckState(float deltaTime)
        {
            stateTimer += deltaTime;
            if (currentState == State.isJumping && stateTimer > jumpDuration)
            {
                currentState = State.Normal;
                jumpHitBoxActive = true;
                landSound.Play();
            }
            else if (currentState == State.Dash && stateTimer > dashDuration)
                currentState = State.Normal;
            else if (currentState == State.Damage && stateTimer > damageDuration)
                currentState = State.Normal;
        }

        private void Move(float deltaTime)
        {
            Vector2f position = sprite.Position;
            if (currentState == State.Dash)
                position += dashDirection * dashSpeed * deltaTime;
            else if (currentState != State.Damage)
                position += direction * MoveSpeed * (collectedBoots > 0 ? bootsSpeedFactor : 1f) * deltaTime;

            FloatRect border = level.levelBorder;
            position.X = Math.Clamp(position.X, border.Left, border.Left + border.Width);
            position.Y = Math.Clamp(position.Y, border.Top, border.Top + border.Height);
            sprite.Position = position;
        }

        private void RefillStamina(float deltaTime)
        {
            if (stamina >= MaxStamina)
                return;
            staminaFraction += staminaRefill * deltaTime;
            int refill = (int)staminaFraction;
            staminaFraction -= refill;
            stamina = Math.Min(MaxStamina, stamina + refill);
        }

        /// <summary>
        /// The body is the middle half of the sprite's width and its lower two thirds; the jump
        /// box is the lower half of the body, the dash box the whole sprite.
        /// </summary>
        private void UpdateHitBox()
        {
            dashRect = sprite.GetGlobalBounds();

            playerRect = dashRect;
            playerRect.Left += playerRect.Width / 4;
            playerRect.Width /= 2;
            playerRect.Top += playerRect.Height / 3;
            playerRect.Height = playerRect.Height * 2 / 3;
            Hitbox = playerRect;

            jumpRect = playerRect;
            jumpRect.Height /= 2;
            jumpRect.Top += jumpRect.Height;
        }

        private void MakeAnimation(float deltaTime)
        {
            if (currentState != State.Death)
                currentAnimation = ChooseAnimation();

            animationTime += deltaTime * animationSpeed;
            int frameCount = frameCountPerAnimation[(int)currentAnimation];
            animationFrame = (int)animationTime % frameCount;

            // Death plays its first row, then its second, and holds the last frame.
            if (currentState == State.Death && (int)animationTime >= frameCount)
            {
                if (currentAnimation == AnimationType.DeathRight1 || currentAnimation == AnimationType.DeathLeft1)
                {
                    currentAnimation = facingRight ? AnimationType.DeathRight2 : AnimationType.DeathLeft2;
                    animationTime = 0f;
                    animationFrame = 0;
                }
                else
                {
                    animationFrame = frameCount - 1;
                    alive = false;
                }
            }

            sprite.TextureRect = new IntRect(animationFrame * sprite.TextureRect.Width, (int)currentAnimation * sprite.TextureRect.Height, sprite.TextureRect.Width, sprite.TextureRect.Height);
        }

        private AnimationType ChooseAnimation()
        {
            switch (currentState)
            {
                case State.isJumping:
                    return facingRight ? AnimationType.JumpRight : AnimationType.JumpLeft;
                case State.Dash:
                    return facingRight ? AnimationType.SlideRight : AnimationType.SlideLeft;
                case State.Damage:
                    return facingRight ? AnimationType.DamageRight : AnimationType.DamageLeft;
                default:
                    if (direction.X != 0 || direction.Y != 0)
                        return facingRight ? AnimationType.RunRight : AnimationType.RunLeft;
                    return facingRight ? AnimationType.IdleRight : AnimationType.IdleLeft;
            }
        }

        public override void Draw(RenderWindow window)
        {
            window.Draw(sprite);
        }
    }
}
