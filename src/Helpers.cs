/// <summary>
/// Shared constants: a dot-separated timestamp format with milliseconds, and time, size and
/// position values for a focus step.
/// </summary>
public static class MgFormatHelper
{
    public const string utcDateTimeFormat = "yyyy.MM.dd HH:mm:ss.fff";
}

public static class ScenarioPlayer_Focuson
{
    public const float time = 0.5f;
    public const float size = 0.9f;
    public const float size_small = 1f;
    public const float hpos = 0f;
    public const float hpos_small = 0f;
    public const float vpos = 0f;
    public const float vpos_small = 0f;
}
