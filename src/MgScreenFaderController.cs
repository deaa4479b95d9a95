using Beldero.Utils;

public static class MgScreenFaderController
{
    /// <summary>
    /// Starts a fade of the given length on the scene's ScreenFader, from its next Update.
    /// </summary>
    public static void Run(CyreDorFadingMode mode, float seconds)
    {
        foreach (var fader in SceneObjects.Components<ScreenFader>(false))
            fader.flash_duration = seconds;
        ScreenFader.FD = seconds;
        ScreenFader.dir = (int)mode;
    }
}
