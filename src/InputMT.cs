using UnityEngine;

/// <summary>
/// Touch input for projects without multi-touch: while the pointer is down, the front-most object
/// under it, seen from the main camera, gets OnMouseEnterMT when the touch comes onto it and
/// OnMouseDownMT on the press. A touch device has no hover, so nothing is sent without a touch.
/// </summary>
public class InputMT : MonoBehaviour
{
    private GameObject _over;

    void Update()
    {
        var cam = Camera.main;
        if (cam == null)
            return;

        var target = Input.touchCount > 0 ? ObjectUnder(cam.ScreenToWorldPoint(Input.mousePosition)) : null;
        if (target != null && target != _over)
            target.SendMessage("OnMouseEnterMT", SendMessageOptions.DontRequireReceiver);
        _over = target;

        if (target != null && Input.GetMouseButtonDown(0))
            target.SendMessage("OnMouseDownMT", SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// The nearest to the camera (smallest z) of the shown objects whose bounds hold the point.
    /// </summary>
    static GameObject ObjectUnder(Vector3 point)
    {
        GameObject front = null;
        foreach (var r in FindObjectsOfType<Renderer>())
        {
            var b = r.bounds;
            if (r.enabled && point.x >= b.min.x && point.x <= b.max.x && point.y >= b.min.y && point.y <= b.max.y
                && (front == null || r.transform.position.z < front.transform.position.z))
                front = r.gameObject;
        }
        return front;
    }
}
