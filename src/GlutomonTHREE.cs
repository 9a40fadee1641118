/*
 * Drives an enemy with 6 life and a health bar. It chases the player, swings when the player is
 * close, and after 4 s of Normal runs a three-stage suck attack. It starts in StandUp, and
 * CheckState returns timed states to Normal when their animations reach set frames. Dash hits
 * first use up a guard of 3 points, which regenerates one point per 1.8 s without hits; at 0, a
 * dash knocks the enemy Down, and a jump on it while down removes a single life. After 6 such
 * knockdowns, alive is cleared.
 */
using SFML.Audio;
using SFML.Graphics;
using SFML.System;

namespace PELVENOR;

internal class GlutomonTHREE : Enemy
{
    /// <summary>
    /// Holds both the current animation and the sheet row, because MakeAnimation multiplies it by
    /// the frame height.
    /// </summary>
    public AnimationTypeGutomonStateThree currentAnimation;
    Sound Swing = new Sound();
    Healthbar healthbar;
    private float animationTime = 0f;
    private float animationSpeed = 6f;
    public override float MoveSpeed { get; set; } = 120f;
    public override int life { get; set; } = 6;
    /// <summary>
    /// Limits each knockdown to one life lost, however many calls the jump overlaps for; it is
    /// cleared on each new knockdown.
    /// </summary>
    bool gotHit = false;


    /// <summary>
    /// Guard regeneration: dashTimer counts to 1.8 s, each elapse restores one of up to 3 dash
    /// points, and any dash hit restarts the count.
    /// </summary>
    private float dashDurationTimer = 1.8f;
    private float dashTimer = 0;
    private int dashConsistency = 3;
    private int currentDashConsistency = 3;
    /// <summary>
    /// Seconds of Normal state before the suck attack starts; BIGATTACKTimer keeps its count
    /// through other states.
    /// </summary>
    private float BIGATTACKIntervall = 4f;
    private float BIGATTACKTimer = 0f;
    FloatRect bigAttackOutlines;
    bool getBoundsOfRectangle = false;
    /// <summary>
    /// Makes the swing sound play only once per swing.
    /// </summary>
    private bool playedSound = false;
    float posY;

    public bool getDown = false;

    internal GlutomonTHREE(Vector2f spawnPoint, Player player, LevelEditor level)
            : base(spawnPoint, player, level)
    {

    }

    public override void Initialize()
    {
        TILING_X = 6;
        TILING_Y = 18;
        lastDownAnimationFrame = 5;
        texture = TextureEnum.GlutomonTHREE;
        base.Initialize();

        frameCountPerAnimation = new int[TILING_Y];

        // idle
        frameCountPerAnimation[(int)AnimationTypeGutomonStateThree.IdleRight] = 6;

        // run
        frameCountPerAnimation[(int)AnimationTypeGutomonStateThree.RunRight] = 6;

        // attack1
        frameCountPerAnimation[(int)AnimationTypeGutomonStateThree.AttackRight] = 6;

        // suckBegin
        frameCountPerAnimation[(int)AnimationTypeGutomonStateThree.SuckRight1] = 5;

        //suckMid
        frameCountPerAnimation[(int)AnimationTypeGutomonStateThree.SuckRight2] = 5;

        //suckScream
        frameCountPerAnimation[(int)AnimationTypeGutomonStateThree.SuckRight3] = 6;

        // down
        frameCountPerAnimation[(int)AnimationTypeGutomonStateThree.DownRight] = 6;

        // standup
        frameCountPerAnimation[(int)AnimationTypeGutomonStateThree.StandUpRight] = 6;

        // damage
        frameCountPerAnimation[(int)AnimationTypeGutomonStateThree.DamageRight] = 6;

        // idle
        frameCountPerAnimation[(int)AnimationTypeGutomonStateThree.IdleLeft] = 6;

        // run
        frameCountPerAnimation[(int)AnimationTypeGutomonStateThree.RunLeft] = 6;

        // attack1
        frameCountPerAnimation[(int)AnimationTypeGutomonStateThree.AttackLeft] = 6;

        // suckBegin
        frameCountPerAnimation[(int)AnimationTypeGutomonStateThree.SuckLeft1] = 5;

        //suckMid
        frameCountPerAnimation[(int)AnimationTypeGutomonStateThree.SuckLeft2] = 5;

        //suckScream
        frameCountPerAnimation[(int)AnimationTypeGutomonStateThree.SuckLeft3] = 6;
        // down
        frameCountPerAnimation[(int)AnimationTypeGutomonStateThree.DownLeft] = 6;

        // standup
        frameCountPerAnimation[(int)AnimationTypeGutomonStateThree.StandupLeft] = 6;

        // damage
        frameCountPerAnimation[(int)AnimationTypeGutomonStateThree.DamageLeft] = 6;
        Swing.SoundBuffer = AssetManager.Instance.SoundBuffer[SoundEnum.EnemyMeleeAttack];

        // Starts in StandUp, which CheckState ends on frame 5.
        currentState = State.StandUp;
        // Shortens this enemy's down time by 2 seconds from its inherited value.
        isDown -= 2f;
        // The position given here is replaced on each UpdateMovement call.
        healthbar = new Healthbar(new Vector2f(body.Top, body.Top), new Vector2f(0.5f, 0.5f));


    }
    protected override void MakeAnimation(float deltaTime)
    {
        animationTime += deltaTime * animationSpeed;
        // Per-animation frame counts are used here; for example, a 5-frame suck stage at 6 frames
        // per second wraps after about 0.83 s.
        animationFrame = (int)animationTime % frameCountPerAnimation[(int)currentAnimation];

        // Holds frame 5 once the down animation has reached it.
        if (lastDownFrame)
            animationFrame = lastDownAnimationFrame;

        int spriteTilePositionX = animationFrame * sprite.TextureRect.Width;
        int spriteTilePositionY = (int)currentAnimation * sprite.TextureRect.Height;

        sprite.TextureRect = new IntRect(spriteTilePositionX, spriteTilePositionY, sprite.TextureRect.Width, sprite.TextureRect.Height);
    }
    private void BigAttack(float deltaTime)
    {
        // The suck attack starts only from Normal; a direction.X of 0 makes it face left.
        if (currentState == State.Normal)
        {
            BIGATTACKTimer += deltaTime;
            if (BIGATTACKTimer > BIGATTACKIntervall)
            {
                BIGATTACKTimer = 0;
                currentState = State.Attack2;
                animationFrame = 0;
                if (direction.X > 0)
                {
                    currentAnimation = AnimationTypeGutomonStateThree.SuckRight1;
                }
                else
                {
                    currentAnimation = AnimationTypeGutomonStateThree.SuckLeft1;
                }
            }
        }

        // The three stages chain on fixed frames: stage 1 advances on frame 4, stage 2 on frame 3,
        // and stage 3 returns to Normal on frame 4.
        if (currentState == State.Attack2)
        {
            if (currentAnimation == AnimationTypeGutomonStateThree.SuckRight1)
            {
                if (animationFrame == 4)
                {
                    currentAnimation = AnimationTypeGutomonStateThree.SuckRight2;
                }
            }
            else if (currentAnimation == AnimationTypeGutomonStateThree.SuckLeft1)
            {
                if (animationFrame == 4)
                {
                    currentAnimation = AnimationTypeGutomonStateThree.SuckLeft2;
                }
            }
            else if (currentAnimation == AnimationTypeGutomonStateThree.SuckRight2)
            {
                if (animationFrame == 3)
                {
                    currentAnimation = AnimationTypeGutomonStateThree.SuckRight3;
                }
            }
            else if (currentAnimation == AnimationTypeGutomonStateThree.SuckLeft2)
            {
                if (animationFrame == 3)
                {
                    currentAnimation = AnimationTypeGutomonStateThree.SuckLeft3;
                }
            }
            else if (currentAnimation == AnimationTypeGutomonStateThree.SuckRight3 || currentAnimation == AnimationTypeGutomonStateThree.SuckLeft3)
            {
                if (animationFrame == 4)
                {
                    currentState = State.Normal;
                    getBoundsOfRectangle = false;
                }
            }
        }

        // Only stage 2 hurts: the player takes 1 damage on each call while on the facing side,
        // judged by X alone and at any distance.
        if (currentState == State.Attack2 && (currentAnimation == AnimationTypeGutomonStateThree.SuckLeft2 || currentAnimation == AnimationTypeGutomonStateThree.SuckRight2))
        {
            if (currentAnimation == AnimationTypeGutomonStateThree.SuckLeft2)
            {
                if (player.Position.X < sprite.Position.X)
                    player.getDamage(deltaTime, 1);
            }
            else
            {
                if (player.Position.X > sprite.Position.X)
                    player.getDamage(deltaTime, 1);
            }

        }
    }
    protected override void Attack(float deltaTime)
    {
        // A melee swing starts from Normal when the player overlaps the attack rectangle and is
        // not dashing.
        if (currentState == State.Normal && player.playerRect.Intersects(attack) && player.currentState != State.Dash)
        {
            if (direction.X > 0)
            {
                currentAnimation = AnimationTypeGutomonStateThree.AttackRight;
            }
            else
            {
                currentAnimation = AnimationTypeGutomonStateThree.AttackLeft;
            }
            currentState = State.Attack;
            animationFrame = 0;
            animationTime = 0f;
        }

        // The sound plays once the frame passes 3; the flag clears once the frame passes 4, ready
        // for the next swing.
        if (animationFrame > 3 && currentState == State.Attack && !playedSound)
        {
            Swing.Play();
            playedSound = true;
        }
        if (animationFrame > 4)
            playedSound = false;

        // Damage lands on every call while frame 3 shows, the only frame between 2 and 4.
        if (player.playerRect.Intersects(attack) && animationFrame > 2 && animationFrame < 4 && currentState == State.Attack)
            player.getDamage(deltaTime, attackdamage);

        // Runs after the melee check, so a swing that starts during this call stops the suck timer
        // from advancing.
        BigAttack(deltaTime);
    }
    protected override void CheckState(float deltaTime)
    {


        // The 6-frame swing returns to Normal on frame 5, StandUp also ends on frame 5, and Damage
        // ends once the frame passes 2.
        if (currentState == State.Attack)
        {
            if (animationFrame == 5)
                currentState = State.Normal;
        }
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
        if (currentState == State.StandUp)
        {
            if (animationFrame == 5)
                currentState = State.Normal;
        }
        if (currentState == State.Damage)
        {
            if (animationFrame > 2)
                currentState = State.Normal;
        }

        // Example: with 1 point left, about 3.6 s without a dash hit brings the guard back to 3.
        if (dashTimer < dashDurationTimer)
            dashTimer += deltaTime;
        else
        {
            dashTimer = 0;
            if (currentDashConsistency < dashConsistency)
                currentDashConsistency++;
        }
    }
    protected override void GetDamage(float deltaTime)
    {

        // Only a Normal enemy can be dashed; each hit plays the damage animation, restarts the
        // regeneration timer and spends a point.
        if (currentState == State.Normal && player.dashRect.Intersects(body) && player.currentState == State.Dash)
        {
            currentState = State.Damage;
            CheckDownAnimation();
            animationFrame = 0;
            dashTimer = 0;

            if (currentDashConsistency > 0)
                currentDashConsistency--;

            // With no points left the hit becomes a knockdown; if the guard is still 0 when the
            // enemy is back in Normal, the next dash knocks it down again at once.
            if (currentDashConsistency == 0)
            {
                gotHit = false;
                currentState = State.Down;
                if (direction.X > 0)
                {
                    currentAnimation = AnimationTypeGutomonStateThree.DownRight;
                }
                else
                {
                    currentAnimation = AnimationTypeGutomonStateThree.DownLeft;
                }
            }
        }

        // A jump while down costs one life per knockdown because of gotHit; once the starting 6
        // reach 0, alive is cleared.
        if (currentState == State.Down && player.jumpRect.Intersects(down) && player.jumpHitBoxActive)
        {
            if (!gotHit)
            {
                life--;
                gotHit = true;
            }

            if (life == 0)
            {
                alive = false;
            }
        }
    }

    public override void Draw(RenderWindow window)
    {
        base.Draw(window);
        // Drawn after the enemy so that the bar appears on top.
        healthbar.Draw(window);
    }
    protected override void UpdateMovement(float deltaTime)
    {
        if (currentState == State.Normal)
        {
            sprite.Position += direction * MoveSpeed * deltaTime;
            DrawPosition += direction * MoveSpeed * deltaTime;
        }
        direction.X = 0f;
        direction.Y = 0f;

        // The bar follows the sprite, 30 units left of its X and half its on-screen height above
        // it.
        healthbar.spawnPoint = new Vector2f(sprite.Position.X - 30f, sprite.Position.Y - sprite.GetGlobalBounds().Height / 2);
        healthbar.Update(life, life);
    }

    protected override void Movement(float deltaTime)
    {
        // Chases at any distance; the aim is normalized, so the speed is MoveSpeed, 120 units per
        // second.
        direction = Utils.Normalize(player.Position - sprite.Position);

        if (direction.X > 0 && currentState == State.Normal)
        {
            currentAnimation = AnimationTypeGutomonStateThree.RunRight;
        }
        else if (direction.X < 0 && currentState == State.Normal)
        {
            currentAnimation = AnimationTypeGutomonStateThree.RunLeft;
        }

    }

    protected override void CheckDownAnimation()
    {
        // In this class it picks the damage animation, which plays during the Damage state after a
        // dash hit.
        if (direction.X > 0)
        {
            currentAnimation = AnimationTypeGutomonStateThree.DamageRight;
        }
        else
        {
            currentAnimation = AnimationTypeGutomonStateThree.DamageLeft;
        }
    }
}
