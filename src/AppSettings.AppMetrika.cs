/*
 * Holds the single AppMetrika application key, which defaults to an empty string.
 */
using System;
using FullInspector;

public partial class AppSettings
{
    #region AppMetrika

    [Serializable]
    public class AppMetrikaSettings
    {
        [InspectorOrder(1)]
        [InspectorComment(CommentType.None, "Application KEY")]
        public string key = string.Empty;
    }
    #endregion
}
