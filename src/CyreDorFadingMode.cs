/// <summary>
/// Values are ScreenFader directions.
/// </summary>
public enum CyreDorFadingMode
{
    // Fades out to the flash colour; the next scene's fader continues by fading in from it.
    OutContinued = 1,
}
