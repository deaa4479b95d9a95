using UnityEngine;

/// <summary>
/// A zone of the picture to colour in. It lives until it is won and then accepted, after the
/// settings' DelayBeforeAccept and ZoneFadeDuration.
/// </summary>
public class ContourDrawable : MonoBehaviour
{
    public bool IsLiving { get; private set; } = true;

    private float won_time = -1f;

    public void AutoWin()
    {
        won_time = Time.time;
    }

    void Update()
    {
        if (!IsLiving || won_time < 0f)
            return;
        var settings = ContourAnalyzisSettings.Instance;
        if (Time.time - won_time < settings.DelayBeforeAccept + settings.ZoneFadeDuration)
            return;
        IsLiving = false;
        ScenarioStages.Stage_Draw.ContourAccepted();
    }
}
