using UnityEngine;

/// <summary>
/// Root of the screen-space GUI; its widgets are the SpriteGUIWidgets below it.
/// </summary>
public class SpriteGUIController : MonoBehaviourSingleton<SpriteGUIController>
{
    /// <summary>
    /// The front-most (lowest z) active widget under the pointer that takes hits, or null.
    /// </summary>
    public SpriteGUIWidget WidgetUnderMouse
    {
        get
        {
            var point = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            SpriteGUIWidget front = null;
            foreach (var widget in GetComponentsInChildren<SpriteGUIWidget>())
            {
                if (widget.CollisionMode == SpriteGUIWidget.CollisionModes.None || !widget.Contains(point))
                    continue;
                if (front == null || widget.transform.position.z < front.transform.position.z)
                    front = widget;
            }
            return front;
        }
    }

    // A press makes the widget's reactions (wobble, swirl) react.
    void Update()
    {
        if (!MonoBehaviourSingleton<MouseEmulator>.Instance.GetButtonDown(0))
            return;
        var widget = WidgetUnderMouse;
        if (widget != null)
            widget.gameObject.SendMessage("TriggerReaction", SendMessageOptions.DontRequireReceiver);
    }
}
