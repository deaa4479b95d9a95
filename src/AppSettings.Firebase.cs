/*
 * Defines two settings groups: the Firebase dynamic-link domain and provider token, both empty by
 * default, and the sleep period for services that start under fuzzy logic.
 */
using System;
using FullInspector;

public partial class AppSettings
{
    [Serializable]
    public class FireBaseSettings
    {
        [InspectorOrder(1)]
        [InspectorComment(CommentType.None, "Домен для DynamicLinks")]
        public string dynamicLinksDomain = string.Empty;

        [InspectorComment(CommentType.None, "ProviderToken для DynamicLinks")]
        [InspectorOrder(2)]
        public string ProviderToken = string.Empty;
    }

    [Serializable]
    public class FuzzyRunServicesSettings
    {
        [InspectorOrder(2)]
        [InspectorDisabled]
        [InspectorComment(CommentType.None, "Индикатор запуска сервисов с Fuzzy logic")]
        [NotSerialized]
        [ShowInInspector]
        public bool disableRun;

        [InspectorOrder(1)]
        [InspectorRange(0, 72)]
        [InspectorTooltip("время в часах")]
        [InspectorComment(CommentType.None, "Период сна(в часах) для сервисов с нечеткой логикой запуска")]
        public float sleepTimeOut = 25f;
    }
}
