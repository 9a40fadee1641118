using SFML.Audio;
using SFML.Graphics;
using SFML.System;
using SFML.Window;

namespace PELVENOR
{
    /// <summary>
    /// The title picture with the Play, Credits and Exit buttons; a left click on a button sets
    /// its flag, which Game reads.
    /// </summary>
    class StartScreen
    {
        private RenderWindow window;

        public Sprite StartPicture;
        public Sprite PlayButton;
        public Sprite CreditButton;
        public Sprite ExitButton;

        public bool playpressed = false;
        public bool creditpressed = false;
        public bool exitpressed = false;

        private Sound buttonClick = new Sound();

        public StartScreen(RenderWindow window)
        {
            this.window = window;
        }

        public void Initialize()
        {
            // Origins sit in the middle, so the view centred on the picture's position shows it
            // whole and the buttons stand below its centre.
            StartPicture = CreateSprite(TextureEnum.StartScreen, new Vector2f(960, 540));
            PlayButton = CreateSprite(TextureEnum.PlayButton, StartPicture.Position);
            CreditButton = CreateSprite(TextureEnum.CreditButton, StartPicture.Position + new Vector2f(0, 160));
            ExitButton = CreateSprite(TextureEnum.ExitButton, StartPicture.Position + new Vector2f(0, 320));
            buttonClick.SoundBuffer = AssetManager.Instance.SoundBuffer[SoundEnum.ButtonClick];
        }

        private static Sprite CreateSprite(TextureEnum texture, Vector2f position)
        {
            Sprite sprite = new Sprite(AssetManager.Instance.Textures[texture]);
            sprite.Origin = new Vector2f(sprite.GetLocalBounds().Width / 2, sprite.GetLocalBounds().Height / 2);
            sprite.Position = position;
            return sprite;
        }

        public void Update(float deltaTime)
        {
            if (!InputManager.Instance.IsMouseButtonPressed(Mouse.Button.Left))
                return;

            // The click is mapped to the view the start screen is shown in.
            Vector2f mouse = window.MapPixelToCoords(InputManager.Instance.MousePosition);
            if (PlayButton.GetGlobalBounds().Contains(mouse.X, mouse.Y))
                playpressed = true;
            else if (CreditButton.GetGlobalBounds().Contains(mouse.X, mouse.Y))
                creditpressed = true;
            else if (ExitButton.GetGlobalBounds().Contains(mouse.X, mouse.Y))
                exitpressed = true;
            else
                return;
            buttonClick.Play();
        }

        public void Draw(RenderWindow window)
        {
            window.Draw(StartPicture);
            window.Draw(PlayButton);
            window.Draw(CreditButton);
            window.Draw(ExitButton);
        }
    }
}
