/*
 * Runs the game: the constructor opens the window and creates a world view and a GUI view, and Run
 * calls Initialize once and then loops events, update and draw until the window closes. Initialize
 * must come first, because it loads every texture, font, music and sound into AssetManager and
 * creates the start screen, level and HUD that Update and Draw use. A currentLevel of 0 means the
 * start screen is shown and polled for its buttons. Any other value means gameplay, with the
 * camera following the player at quarter zoom and the HUD drawn over it in the GUI view.
 */
using System     ;
using SFML.Audio ;
using SFML.Graphics ;
using SFML.System   ;
using SFML.Window   ;

namespace PELVENOR;

class Game {

	public RenderWindow window;

	private const int ORIGINAL_WIDTH  = 1920;
	private const int ORIGINAL_HEIGHT = 1080;

	private View view;
	private View gui;
	Level			level;
	StartScreen		startScreen;
	Music			StartMusic;
	HUD				hud;


	private string title    = "Bunny Escape";
	private VideoMode mode  = new VideoMode(ORIGINAL_WIDTH, ORIGINAL_HEIGHT);
	
	private string enemiesPath		= "Enemies/";
	private string gameObjectsPath	= "GameObjects/";
	private string guiPath			= "GUI/";
	private string levelPath		= "LevelBackground/";

	private float zoomFactor = 0.25f ;
	
	private bool openCredit = false;
	private float gameTime = 0f;

	public Game() {
		// constructor
		window = new RenderWindow(mode, title);  
		// Both views are centred on the origin and sized to the window; of the two SetView calls,
		// the second one leaves gui as the active view.
		view = new View(new Vector2f(), (Vector2f)(window.Size));
		gui = new View(new Vector2f(), (Vector2f)(window.Size));
		window.SetView(view);
		window.SetView(gui);   
		window.Closed += OnWindowClose;
		DebugDraw.ActiveWindow = window;
	}

	private void OnWindowClose(object sender, EventArgs e)    {
		window.Close();
	}

	public void Run() {
		Initialize();

		// Run Loop - Main Program Loop
		Clock gameClock = new Clock();
		while (window.IsOpen)   {
			// Compute time elapsed since the last frame
			float deltaTime = gameClock.Restart().AsSeconds();

			// Update Game
			HandleEvents();
			Update(deltaTime);
			Draw();
		}
	}
	private void Update(float deltaTime) {
		gameTime += deltaTime;	

		if (level.currentLevel == 0) {
			startScreen.Update(deltaTime);

			// This is a one-shot step: the flag is cleared right away, so the music start and the
			// switch to a 1920x1080 view centred on the start picture happen once each time the
			// level sets the flag.
			if(level.startScreenActive == true) {
				StartMusic.Play();
				level.startScreenActive = false;
				View startScreenView = new View(startScreen.StartPicture.Position, new Vector2f(1920,1080));
				window.SetView(startScreenView);
			}

			// Play moves currentLevel from 0 to 1 and initializes the level. Because currentLevel
			// is now non-zero, the gameplay block below runs in the same frame and clears
			// playpressed.
			if(startScreen.playpressed == true) {
				level.currentLevel++;
				level.Initialize();
				StartMusic.Stop();
			}
			else if(startScreen.creditpressed == true && !openCredit) {
				startScreen.creditpressed = false;
				openCredit = true;

				// Get the path to the credits file
				string creditsFilePath = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Assets", "Credit.txt");


				// Check if file exists
				if(System.IO.File.Exists(creditsFilePath)) {
					// Open the file using the default application
					System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo
						{
						FileName = creditsFilePath,
						UseShellExecute = true
						}
					);
				}
				else Console.WriteLine("Credit.txt file not found.");
			}
			else if(startScreen.exitpressed == true) OnWindowClose(null, EventArgs.Empty); // dirty trick 
		}      

		if (level.currentLevel != 0) {
			startScreen.playpressed = false;
			level.player.Update(deltaTime);
			level.Update(deltaTime);
			
			// The current view's size is read here, and Draw sets the gui view at the end of every
			// gameplay frame, so the zoom does not compound from frame to frame. For example,
			// 1920x1080 * 0.25 gives a 480x270 view centred on the player.
			View playerView = new View(level.player.Position, window.GetView().Size);
			playerView.Size *= zoomFactor;
			window.SetView(playerView);
			
			// The HUD gets fresh player stats, the level number and the spawner list every frame.
			hud.Update(level.player.life, level.player.stamina, level.currentLevel, level.player.maxlife, level.player.collectedHealthPotions, level.player.collectedStaminaPotions, level.player.collectedBoots, level.SpawnerList);
		}

		InputManager.Instance.Update(deltaTime);
	}

	private void Draw() {
		window.Clear(Color.Black);

		if (level.currentLevel == 0) {
			startScreen.Draw(window);
		} 
		else {
			// The level draws with the player view, then gui is set so the HUD uses screen
			// coordinates; that same gui view is the one Update reads its size from in the next
			// frame.
			level.Draw(window);
			window.SetView(gui);
			hud.Draw(window);
		}
		window.Display();
	}

	private void HandleEvents() {
		window.DispatchEvents();
	}
	
	private void Initialize() {

		// Initialize InputManager so it can listen to window events
		InputManager.Instance.Initialize(window);

		AssetManager.Instance.LoadTexture(TextureEnum.Level1, levelPath + "Level1.png");
		AssetManager.Instance.LoadTexture(TextureEnum.Level2, levelPath + "Level2.png");
		AssetManager.Instance.LoadTexture(TextureEnum.Level3, levelPath + "Level3.png");

		AssetManager.Instance.LoadTexture(TextureEnum.RatEnemy			, enemiesPath + "Ratfolk Axe Sprite Sheet.png");
		AssetManager.Instance.LoadTexture(TextureEnum.FishBerserk		, enemiesPath + "FishfolkBerserk.png" 		);
		AssetManager.Instance.LoadTexture(TextureEnum.FishBerserkAttack	, enemiesPath + "Fishfolk Berserker Spin Attack Sprite Sheet.png");
		
		AssetManager.Instance.LoadTexture(TextureEnum.Ghoul				, enemiesPath + "Goul.png"					);
		AssetManager.Instance.LoadTexture(TextureEnum.RatMage			, enemiesPath + "RatMage.png"				);
		
		AssetManager.Instance.LoadTexture(TextureEnum.GlutomonONE		, enemiesPath + "GlutomonONE.png"			);
		AssetManager.Instance.LoadTexture(TextureEnum.GlutomonTWO		, enemiesPath + "GlutomonTWO.png"			);
		AssetManager.Instance.LoadTexture(TextureEnum.GlutomonTHREE		, enemiesPath + "GlutomonTHREE.png"			);
		AssetManager.Instance.LoadTexture(TextureEnum.Rufzeichen		, enemiesPath + "Rufzeichen.png"			);

		AssetManager.Instance.LoadTexture(TextureEnum.EnergyBall		, gameObjectsPath + "Energy ball/EnergyBall.png");
		AssetManager.Instance.LoadTexture(TextureEnum.Ladder			, gameObjectsPath + "Ladder.png"				);
		AssetManager.Instance.LoadTexture(TextureEnum.Pillar			, gameObjectsPath + "Pillar.png"				);
		AssetManager.Instance.LoadTexture(TextureEnum.Spikes			, gameObjectsPath + "Spikes.png"				);

		AssetManager.Instance.LoadFont(FontEnum.Font, "Adventure.otf");

		AssetManager.Instance.LoadTexture(TextureEnum.Heart				, guiPath + "Heart.png");
		AssetManager.Instance.LoadTexture(TextureEnum.Boots				, guiPath + "Items/Boots.png");
		AssetManager.Instance.LoadTexture(TextureEnum.Carrot			, guiPath + "Items/Carrot.png");
		AssetManager.Instance.LoadTexture(TextureEnum.HealthPotion		, guiPath + "Items/HeartPotion.png");
		AssetManager.Instance.LoadTexture(TextureEnum.StaminaPotion		, guiPath + "Items/StaminaPotion.png");

		AssetManager.Instance.LoadTexture(TextureEnum.RatIcon			, guiPath + "Spawner/Rat.png");
		AssetManager.Instance.LoadTexture(TextureEnum.MageIcon			, guiPath + "Spawner/Mage.png");
		AssetManager.Instance.LoadTexture(TextureEnum.GoulIcon			, guiPath + "Spawner/Goul.png");
		AssetManager.Instance.LoadTexture(TextureEnum.FishBerserkIcon	, guiPath + "Spawner/FishBerserk.png");

		AssetManager.Instance.LoadTexture(TextureEnum.StartScreen		, guiPath + "StartBildschirm/StartBildSchirmBild.png");
		AssetManager.Instance.LoadTexture(TextureEnum.PlayButton		, guiPath + "StartBildschirm/PlayButton.png");
		AssetManager.Instance.LoadTexture(TextureEnum.CreditButton		, guiPath + "StartBildschirm/Credits Button.png");
		AssetManager.Instance.LoadTexture(TextureEnum.ExitButton		, guiPath + "StartBildschirm/ExitButton.png");

		AssetManager.Instance.LoadMusic(MusicEnum.BackgroundMusic,"BackgroundMusic_1.ogg");
		AssetManager.Instance.LoadMusic(MusicEnum.EndBoss, "EndBoss.ogg");
		AssetManager.Instance.LoadMusic(MusicEnum.StartscreenMusic,"TitleBildschirm_1.ogg");
		
		// If the key were missing, StartMusic would stay null and the Volume line would throw.
		AssetManager.Instance.Music.TryGetValue(MusicEnum.StartscreenMusic, out StartMusic);
		StartMusic.Volume = 40;
		StartMusic.Loop = true;
		StartMusic.Play();

		AssetManager.Instance.LoadSoundBuffer(SoundEnum.Jump,		"12_human_jump_3.wav");
		AssetManager.Instance.LoadSoundBuffer(SoundEnum.Land,		"13_human_jump_land_2.wav");
		AssetManager.Instance.LoadSoundBuffer(SoundEnum.Dash,		"15_human_dash_2.wav");
		AssetManager.Instance.LoadSoundBuffer(SoundEnum.GetDamage,	"Hit damage 1.wav");
		AssetManager.Instance.LoadSoundBuffer(SoundEnum.Spell,		"makespell.wav");
		AssetManager.Instance.LoadSoundBuffer(SoundEnum.EnemyMeleeAttack,	"27_sword_miss_1.wav");
		AssetManager.Instance.LoadSoundBuffer(SoundEnum.LevelFinish,	"Levelfinish.wav");
		AssetManager.Instance.LoadSoundBuffer(SoundEnum.Collect,	 	 "Fruit collect 1.wav" );
		AssetManager.Instance.LoadSoundBuffer(SoundEnum.ButtonClick,	"ButtonClick.wav");
		AssetManager.Instance.LoadSoundBuffer(SoundEnum.Winning,		"winning.wav");

		// The start screen is created only after its button and background textures above are
		// loaded.
		startScreen = new StartScreen(window);
		startScreen.Initialize();

		AssetManager.Instance.LoadTexture(TextureEnum.Player, "playerSprite.png");

		// The level and the HUD are created last; the HUD is given the gui view for its
		// screen-space drawing.
		level			= new Level();
	
		hud				= new HUD(gui);
	}

}
