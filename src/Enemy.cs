using SFML.Graphics;
using SFML.System;

namespace PELVENOR {
	/// <summary>
	/// Base Enemy
	/// </summary>
	abstract class Enemy : GameObject {

		//Level & Player
		public Vector2f spawnPoint;
		/// <summary>
		/// Every enemy tracks the player for attacks and damage, and a level for its list of level
		/// objects.
		/// </summary>
		public Player player;
		public LevelEditor level;

		#region Enemy Parameters
		//Sprite
		public Sprite sprite;
		public Sprite Rufzeichen;
		public FloatRect body;
		public FloatRect attack;
		public FloatRect down;

		//Animation
		public TextureEnum texture;
		public int[] frameCountPerAnimation;
		public int animationFrame = 0;
		public Vector2f scale = new Vector2f(2f,2f);

		private float animationTime = 0f;

		//Logic
		public bool alive = true;
		public Vector2f direction = new Vector2f(0f, 0f);

		public State currentState = State.Normal;

		//HitBox Parameters
		#region
		//hitbox Parameters
		/// <summary>
		/// Movementspeed of the Enemy
		/// </summary>
		public virtual float MoveSpeed { get; set; } = 80;

		/// <summary>
		/// Attackdamage of the enemy
		/// </summary>
		public virtual int attackdamage { get; set; } = 1;

		/// <summary>
		/// Life of the enemy
		/// </summary>
		public virtual int life { get; set; } = 1;

		/// <summary>
		/// Chance for Carrot/Booth drop of the enemy
		/// </summary>
		public virtual int DropChance { get; set; } = 0;
		
		/// <summary>
		/// Width of the Body (hitbox)
		/// </summary>
		public virtual float bodyWidth { get; set; } = 6;

		/// <summary>
		/// Spawn corrction of the Body
		/// </summary>
		public virtual float bodyLeft { get; set; } = 2.5f;

		/// <summary>
		/// Height of the Body
		/// </summary>
		public virtual float bodyHeight { get; set; } = 3;

		/// <summary>
		/// Higth correction of the Body
		/// </summary>
		public virtual float bodyTop { get; set; } = 2;

		/// <summary>
		/// With of the Attackhitbox
		/// </summary>
		public virtual float attackWidth { get; set; } = 2;

		/// <summary>
		/// Left Correction of the Attackhitbox
		/// </summary>
		public virtual float attackLeft { get; set; } = 2;

		/// <summary>
		/// Height of the Attackhitbox
		/// </summary>
		public virtual float attackHeight { get; set; } = 2;

		/// <summary>
		/// Width of the Downhitbox
		/// </summary>
		public virtual float downWidth { get; set; } = 3;

		/// <summary>
		/// Left Correction of the Downhitbox
		/// </summary>
		public virtual float downLeft { get; set; } = 1;

		/// <summary>
		/// Height of the Downhitbox
		/// </summary>
		public virtual float downHeight { get; set; } = 4;

		/// <summary>
		/// Top Correction of the Downhitbox
		/// </summary>
		public virtual float downTop { get; set; } = 3;
		#endregion

		public float isDown = 5;
		public bool lastDownFrame = false;
		/// <summary>
		/// Number of animation columns and rows in the sprite sheet; subclasses set these before
		/// Initialize, since a zero would divide by zero.
		/// </summary>
		private protected int TILING_X;
		private protected int TILING_Y;
		private protected int lastDownAnimationFrame;
		public float timer = 0;

		#endregion

		#region Methods
		/// <summary>
		/// base constructor
		/// </summary>
		/// <param name="spawnPoint"></param>
		/// <param name="player"></param>
		internal Enemy(Vector2f spawnPoint, Player player, LevelEditor level) {
			this.spawnPoint = spawnPoint;
			this.player = player;
			this.level = level;
		}

		/// <summary>
		/// sets the interaction with LevelObjects
		/// </summary>
		/// <param name="deltaTime"></param>
		public void InteractLevelobjects(float deltaTime) {
			// Each frame, a Pillar reverses the direction and doubles it, and a Spikes hit
			// reverses it, moves the sprite back by it and costs one life.
			for (int i = 0; i < level.levelObjectsList.Count; i++) {
				if (level.levelObjectsList[i] is Pillar) {
					if (level.levelObjectsList[i].Hitbox.Intersects(body)) {
						direction.X = -direction.X;
						direction.Y = -direction.Y;
						direction.X += direction.X;
						direction.Y += direction.Y;
					}
				}
				if (level.levelObjectsList[i] is Spikes) {
					if (level.levelObjectsList[i].Hitbox.Intersects(body)) {
						life -= 1;
						direction.X = -direction.X;
						direction.Y = -direction.Y;
						sprite.Position += direction;
						// Death is checked only at exactly 0, so life that falls below zero leaves
						// the enemy alive.
						if (life == 0) {
							alive = false;
						}
					}
				}
			}
		}

		/// <summary>
		/// Initialize an enemy
		/// </summary>
		public override void Initialize() {
			Rufzeichen = new Sprite(AssetManager.Instance.Textures[TextureEnum.Rufzeichen]);
			sprite = new Sprite(AssetManager.Instance.Textures[texture]);
			sprite.Scale = scale;
			// The first frame is one cell of the sheet: texture size divided by the tiling counts.
			sprite.TextureRect = new IntRect(0,0, (int)(AssetManager.Instance.Textures[texture].Size.X / TILING_X), (int)(AssetManager.Instance.Textures[texture].Size.Y / TILING_Y));
			sprite.Position = spawnPoint;
			this.Position = sprite.Position;
			// An origin two thirds of the way down puts the sprite's anchor near its feet rather
			// than its centre.
			sprite.Origin = new Vector2f(sprite.TextureRect.Width / 2, sprite.TextureRect.Height / 1.5f);	// set Origin horizontally in the middle of the sprite
			DrawPosition = new Vector2f(sprite.Position.X, sprite.Position.Y + (sprite.TextureRect.Height / 2));
		}

		/// <summary>
		/// Update an enemy
		/// </summary>
		/// <param name="deltaTime"></param>
		public override void Update(float deltaTime) {
			// Hitboxes are rebuilt after movement so attack and damage checks use this frame's
			// position.
			Movement(deltaTime);
			UpdateHitBox();
			Attack(deltaTime);
			GetDamage(deltaTime);
			CheckState(deltaTime);
			InteractLevelobjects(deltaTime);
			MakeAnimation(deltaTime);
			UpdateMovement(deltaTime);

			// Position copies the sprite each frame, since the sprite is what actually moves.
			Position = sprite.Position;
		}

		/// <summary>
		/// recalculates the GetDamage logic
		/// </summary>
		/// <param name="deltaTime"></param>
		protected virtual void GetDamage(float deltaTime) {
			// A player dash knocks the enemy down; only a downed enemy can be hurt, by a jump hit
			// on its down box.
			if (currentState != State.Down) {
				if (player.dashRect.Intersects(body) && player.currentState == State.Dash) {
					CheckDownAnimation();
					currentState = State.Down;
					animationFrame = 0;
					// The timer starts here and drives the marker drawn in Draw once it passes 4
					// seconds.
					timer += deltaTime;
				}
			}

			if (currentState == State.Down) {
				// Each frame the jump box overlaps, one more life is lost.
				if (player.jumpRect.Intersects(down) && player.jumpHitBoxActive == true) {
					life--;
					if (life == 0)
						alive = false;
				}
			}
		}
		/// <summary>
		/// Updates the hitBoxes of an enemy
		/// </summary>
		public virtual void UpdateHitBox() {
			//attack Width and Left
			#region
			attack = sprite.GetGlobalBounds();
			// These values divide the full sprite bounds. Example: 100-wide bounds with
			// attackWidth 2 give a 50-wide box shifted right by 25.
			attack.Width = attack.Width / attackWidth;
			attack.Left += attack.Width / attackLeft;
			attack.Height = attack.Height / attackHeight;
			attack.Top += attack.Height;
			#endregion

			//boyd width and left
			#region
			body = sprite.GetGlobalBounds();
			body.Width = body.Width / bodyWidth;
			// For the body, bodyLeft and bodyTop are multipliers of the already reduced size.
			// Example: 60/6 = 10 wide, moved 25 right.
			body.Left += body.Width * bodyLeft;
			body.Height = body.Height / bodyHeight;
			body.Top += body.Height * bodyTop;
			#endregion

			//Down witdh and Left
			#region
			down = sprite.GetGlobalBounds();
			down.Width = down.Width / downWidth;
			down.Left += down.Width / downLeft;
			down.Height = down.Height / downHeight;
			down.Top += down.Height * downTop;
			#endregion
		}

		/// <summary>
		/// Draw an enemy
		/// </summary>
		/// <param name="window"></param>
		public override void Draw(RenderWindow window) {
			window.Draw(sprite);
			// The marker is drawn above the sprite, half the sprite's height up, while timer is
			// over 4.
			if (timer > 4) {
				Rufzeichen.Position = new Vector2f(sprite.Position.X, sprite.Position.Y - (sprite.GetGlobalBounds().Height / 2));
				window.Draw(Rufzeichen);
			}
		}
		#endregion

		#region Abstract Methods

		/// <summary>
		/// base Methode for Update Movement
		/// </summary>
		/// <param name="deltaTime"></param>
		protected abstract void UpdateMovement(float deltaTime);

		/// <summary>
		/// base Methode for MakeAnimation
		/// </summary>
		/// <param name="deltaTime"></param>
		protected abstract void MakeAnimation(float deltaTime);

		/// <summary>
		/// base Methode for CheckState
		/// </summary>
		/// <param name="deltaTime"></param>
		protected abstract void CheckState(float deltaTime);

		/// <summary>
		/// base Methode for Attack mechanic
		/// </summary>
		/// <param name="deltaTime"></param>
		protected abstract void Attack(float deltaTime);

		/// <summary>
		/// base Methode for enemy movement
		/// </summary>
		/// <param name="deltaTime"></param>
		protected abstract void Movement(float deltaTime);

		/// <summary>
		/// maximumn frame of down Animation
		/// </summary>
		protected abstract void CheckDownAnimation();
		#endregion
	}
}
