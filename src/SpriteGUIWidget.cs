using UnityEngine;

/// <summary>
/// A sprite of the screen-space GUI: a unit quad that the pointer can hit, scaled and moved by its
/// screen settings.
/// </summary>
public class SpriteGUIWidget : MonoBehaviour
{
    public enum CollisionModes
    {
        None,
        Box,
    }

    public CollisionModes CollisionMode = CollisionModes.Box;

    // Set before Start (Caltavel_GUI_Scaler does it in Awake); applied once to the scale.
    public float NormalizationScale { get; set; } = 1f;

    // In parts of the screen's width and height, e.g. y = -0.05 moves the widget down by a
    // twentieth of the screen.
    public Vector2 AlignmentOffset;
    private Vector2 applied_offset;

    public bool Contains(Vector3 point)
    {
        var bounds = new Bounds(transform.position, transform.lossyScale);
        return point.x >= bounds.min.x && point.x <= bounds.max.x
            && point.y >= bounds.min.y && point.y <= bounds.max.y;
    }

    void Start()
    {
        transform.localScale = transform.localScale * NormalizationScale;
    }

    void LateUpdate()
    {
        if (AlignmentOffset.x == applied_offset.x && AlignmentOffset.y == applied_offset.y)
            return;
        var cam = Camera.main;
        float height = cam.orthographicSize * 2f;
        transform.position = transform.position + new Vector3((AlignmentOffset.x - applied_offset.x) * height * cam.aspect,
                                                              (AlignmentOffset.y - applied_offset.y) * height, 0f);
        applied_offset = AlignmentOffset;
    }
}
