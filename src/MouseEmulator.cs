using UnityEngine;

/// <summary>
/// The pointer's buttons for the sprite GUI; on a device the first touch is button 0.
/// </summary>
public class MouseEmulator : MonoBehaviourSingleton<MouseEmulator>
{
    /// <summary>
    /// True on the frame the button is pressed.
    /// </summary>
    public bool GetButtonDown(int button)
    {
        return Input.GetMouseButtonDown(button);
    }
}
