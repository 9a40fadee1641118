/*
 * Keys for three music tracks: background, end boss and start screen.
 */
namespace PELVENOR
{
    public enum MusicEnum
    {
        BackgroundMusic,
        EndBoss,
        StartscreenMusic
    }
}
