using UnityEngine;

/// <summary>
/// Takes screenshots of the drawing; while one is being encoded the screenshot button stays off.
/// </summary>
public class Screenshotter : MonoBehaviour
{
    public enum State
    {
        None,
        Encoding,
    }

    public static State ScreenshotEncodingState { get; private set; }
}
