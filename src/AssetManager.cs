/*
 * Keeps one shared instance whose four public dictionaries map enum keys to loaded SFML assets.
 * Each Load method joins the Assets folder with the given relative path, builds the asset from
 * that file and stores it under its key, replacing any asset already held there.
 */
using SFML.Audio;
using SFML.Graphics;

namespace PELVENOR
{
    /// <summary>
    /// Loads every texture, font, track and sound once from the output's Assets folder and keeps
    /// them under their enum keys.
    /// </summary>
    class AssetManager
    {
        public static AssetManager Instance { get; } = new AssetManager();

        /// <summary>
        /// AppContext.BaseDirectory is the folder of the running program, not the working
        /// directory, so the paths hold wherever the game is started from.
        /// </summary>
        private static readonly string assetsPath = Path.Combine(AppContext.BaseDirectory, "Assets");

        public Dictionary<TextureEnum, Texture> Textures = new Dictionary<TextureEnum, Texture>();
        public Dictionary<FontEnum, Font> Fonts = new Dictionary<FontEnum, Font>();
        public Dictionary<MusicEnum, Music> Music = new Dictionary<MusicEnum, Music>();
        public Dictionary<SoundEnum, SoundBuffer> SoundBuffer = new Dictionary<SoundEnum, SoundBuffer>();

        public void LoadTexture(TextureEnum key, string path)
        {
            Textures[key] = new Texture(Path.Combine(assetsPath, path));
        }

        public void LoadFont(FontEnum key, string path)
        {
            Fonts[key] = new Font(Path.Combine(assetsPath, path));
        }

        public void LoadMusic(MusicEnum key, string path)
        {
            // Music streams from its file while playing, while a SoundBuffer holds the whole sound
            // in memory.
            Music[key] = new Music(Path.Combine(assetsPath, path));
        }

        public void LoadSoundBuffer(SoundEnum key, string path)
        {
            SoundBuffer[key] = new SoundBuffer(Path.Combine(assetsPath, path));
        }
    }
}
