/*
 * Declares gesture recognizer states and swipe direction flags.
 */
using System;

public enum TKGestureRecognizerState
{
    Possible,
    Began,
    FailedOrEnded,
    RecognizedAndStillRecognizing,
    Recognized,
}

[Flags]
public enum TKSwipeDirection
{
    Left = 1,
    Right = 2,
    Up = 4,
    Down = 16,
    Horizontal = Left | Right,
    Vertical = Up | Down,
    /// <summary>
    /// All ORs every direction bit: 1 | 2 | 4 | 16 = 23.
    /// </summary>
    All = Horizontal | Vertical,
}
