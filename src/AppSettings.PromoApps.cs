/*
 * Configures the cross-promotion service: a master disable switch, a test mode with a reset
 * option, the scene index from which background content updates stop, the UI view mode, a pause
 * before image loading completes, and per-language prefab paths.
 */
using FullInspector;
using System;
using System.Collections.Generic;

public partial class AppSettings
{
    [Serializable]
    public class CPSettings
    {
        [InspectorOrder(1)]
        [InspectorComment(CommentType.Warning, "TestMode!")]
        public bool testMode;

        [InspectorHidePrimary]
        [InspectorOrder(5.5)]
        [UnityEngine.SerializeField]
        private Dictionary<CyreDorUILang, string> _uriPrefabs;

        [InspectorShowIf("testMode")]
        [InspectorTooltip("Применяется при testMode == true. Если true то сбрасывает сохраненные настройки!")]
        [InspectorOrder(2)]
        [InspectorComment(CommentType.None, "!D TestMode: Reseting setting.")]
        public bool resetActiveUpdate = true;

        [InspectorOrder(4)]
        [InspectorTooltip("Индекс сцены с которой отключается фоновая загрузка контента. Если -1, то работает всегда.")]
        [InspectorComment(CommentType.None, "Индекс сцены с которой отключается фоновая загрузка контента.")]
        public int denyRunUpdateFromLevel = -1;

        [InspectorOrder(5)]
        [InspectorName("uiViewMode")]
        public CyreDorUIViewMode uiViewMode = CyreDorUIViewMode.CrossPromotionView;

        [InspectorOrder(6)]
        [InspectorComment(CommentType.None, "Пауза перед завершением задачи загрузки изображений. (>=0.25 sec)")]
        public float waitBeforeCompleteImagesLoading = 0.25f;

        [InspectorOrder(0.1)]
        [InspectorComment(CommentType.Warning, "Отключить кросс промоушен")]
        public bool disable;

        [ShowInInspector]
        [InspectorOrder(5.51)]
        public Dictionary<CyreDorUILang, string> uriPrefabs
        {
            // Returns the serialized dictionary as is, so it is null until deserialized.
            get { return _uriPrefabs; }
            private set { _uriPrefabs = value; }
        }
    }
}
