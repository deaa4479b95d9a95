using System.Text.Json;

public static class RZ_JSONParser
{
    private static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

    /// <summary>
    /// Null for text that is not a JSON object of RZ_RateData's keys and value types.
    /// </summary>
    public static RZ_RateData JSONParse(string json)
    {
        try
        {
            return JsonSerializer.Deserialize<RZ_RateData>(json, options);
        }
        catch (JsonException)
        {
            return null;
        }
    }
}
