namespace MTK.Services.DynamicLinks
{
    /// <summary>
    /// State of the current app link; the settings only hold it at run time.
    /// </summary>
    public class AppsIdentifiersState
    {
    }
}
