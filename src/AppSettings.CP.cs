/*
 * Configures the cross-promotion runtime: where its container sits, delays for loading
 * new-language bundles and unloading unused ones, icon and banner behaviour, and logging switches.
 * Both delays let Unity RemoteSettings override the serialized value on each read. The three log
 * categories work only under the logMessages master switch. Nested serializable classes group the
 * animation and touch-effect parameters used by icons and banners.
 */
using System;
using FullInspector;
using MTK.Services.CrossPromotion;
using UnityEngine;
using Debug = UnityEngine.Debug;
using CrossConstants = MTK.Services.CrossPromotion.CrossConstants;

public partial class AppSettings
{

    [Serializable]
    public class PromoSettings
    {
        [InspectorMargin(5)]
        [InspectorOrder(0.1)]
        [InspectorComment(CommentType.None, "Позиция контейнера, в котором хранится встречка. В эту же позицию встречка выгружается по умолчанию.")]
        [ShowInInspector]
        public Vector3 containerPosition = new Vector3(-10000f, -10000f, 10000f);

        [InspectorMargin(5)]
        [InspectorOrder(0.2)]
        [InspectorComment(CommentType.None, "(сек) Время ожидания перед загрузкой бандлов нового языка.")]
        [SerializeField]
        [ShowInInspector]
        private int _loadNewLangDelay = 60;

        public int loadNewLangDelay
        {
            get
            {
                // Checked on every read, so a remote value replaces the serialized one as soon as
                // RemoteSettings holds the key.
                if (RemoteSettings.HasKey(CrossConstants.loadNewLangDelayRSKey))
                {
                    return RemoteSettings.GetInt(CrossConstants.loadNewLangDelayRSKey);
                }
                return _loadNewLangDelay;
            }
        }

        [InspectorMargin(5)]
        [InspectorOrder(0.3)]
        [InspectorComment(CommentType.None, "(сек) Время ожидания перед удалением неиспользуемых бандлов.")]
        [SerializeField]
        [ShowInInspector]
        private int _unloadUnusedPromoDelay = 120;

        /// <summary>
        /// Exposed as float: the remote value is read with GetFloat, and otherwise the int default
        /// is widened (120 becomes 120.0).
        /// </summary>
        public float unloadUnusedPromoDelay
        {
            get
            {
                if (RemoteSettings.HasKey(CrossConstants.unloadUnusedPromoDelayRSKey))
                {
                    return RemoteSettings.GetFloat(CrossConstants.unloadUnusedPromoDelayRSKey);
                }
                return _unloadUnusedPromoDelay;
            }
        }

        [InspectorMargin(5)]
        [InspectorOrder(0.4)]
        [InspectorComment(CommentType.None, "Включить аналитику по сбору данных о частоте смены языка.")]
        [ShowInInspector]
        public bool enableLangChangeAnalytics = true;

        [InspectorOrder(1.4)]
        [InspectorMargin(20)]
        [InspectorComment(CommentType.None, "Настройки поведения иконки по умолчанию.")]
        [InspectorCollapsedFoldout]
        [ShowInInspector]
        public PromoIconSettings iconSettings;

        [InspectorOrder(1.5)]
        [InspectorMargin(20)]
        [InspectorComment(CommentType.None, "Настройки поведения баннера.")]
        [InspectorCollapsedFoldout]
        [ShowInInspector]
        public PromoBannerSettings bannerSettings;

        [InspectorOrder(1.6)]
        [InspectorMargin(5)]
        [InspectorComment(CommentType.None, "Вывод в консольку сообщений о процессе работы со встречкой.")]
        [ShowInInspector]
        public bool logMessages;

        [InspectorOrder(1.7)]
        [InspectorShowIf("logMessages")]
        [InspectorComment(CommentType.None, "Загрузка встречки.")]
        [SerializeField]
        private bool _logCP;

        [InspectorOrder(1.8)]
        [InspectorShowIf("logMessages")]
        [InspectorComment(CommentType.None, "Состав отправляемых в Unity Analytics сообщений.")]
        [SerializeField]
        private bool _logAnalytics;

        [InspectorOrder(1.9)]
        [InspectorShowIf("logMessages")]
        [InspectorComment(CommentType.None, "Загрузка баннера после встроенной покупки.")]
        [SerializeField]
        private bool _logInappBanner;

        public bool logCP
        {
            // Example: _logCP true with logMessages false gives false; logAnalytics and
            // logInappBanner combine their flags the same way.
            get { return logMessages && _logCP; }
        }

        public bool logAnalytics
        {
            get { return logMessages && _logAnalytics; }
        }

        public bool logInappBanner
        {
            get { return logMessages && _logInappBanner; }
        }

        [Serializable]
        public class PromoIconSettings
        {
            [InspectorCollapsedFoldout]
            [InspectorComment(CommentType.None, "Настройки анимации префаба по умолчанию.")]
            [InspectorMargin(20)]
            [ShowInInspector]
            public PromoPrefabAnimationSettings animation;

            [InspectorCollapsedFoldout]
            [InspectorComment(CommentType.None, "Параметры эффекта нажатия на иконку.")]
            [InspectorMargin(20)]
            [ShowInInspector]
            public TouchEffectParameters touchEffect;

            [InspectorComment(CommentType.None, "Создавать копии иконок во включенном состоянии.")]
            [InspectorMargin(5)]
            [ShowInInspector]
            public bool autoEnable = true;

            [InspectorComment(CommentType.None, "Автоматически запускать анимацию при создании иконки.")]
            [InspectorMargin(5)]
            [ShowInInspector]
            public bool autoRunAnimation = true;
        }

        [Serializable]
        public class PromoPrefabAnimationSettings
        {
            [InspectorTooltip("Автоматический запуск стартовой анимации.")]
            [ShowInInspector]
            public bool autoIntro = CrossConstants.defaultAnimAutoIntro;

            [InspectorTooltip("Автоматический запуск фоновой анимации.")]
            [ShowInInspector]
            public bool autoBackground = CrossConstants.defaultAnimAutoBackground;

            [InspectorTooltip("Будет ли использоваться intro клип? Если да, первоначальное состояние префаба будет сброшено к первому кадру этого клипа, в противном случае - к первому кадру клипа background.")]
            [InspectorShowIf("_noAutoAnimation")]
            public bool startWithIntro = true;

            [InspectorTooltip("Минимальная задержка между запусками фоновой анимации.")]
            [InspectorShowIf("autoBackground")]
            public float minDelay = CrossConstants.defaultAnimMinDelay;

            [InspectorTooltip("Максимальная задержка между запусками фоновой анимации.")]
            [InspectorShowIf("autoBackground")]
            public float maxDelay = CrossConstants.defaultAnimMaxDelay;

            /// <summary>
            /// Private helper for InspectorShowIf: true only when both autoIntro and autoBackground
            /// are false.
            /// </summary>
            private bool _noAutoAnimation
            {
                get { return !autoIntro && !autoBackground; }
            }
        }

        [Serializable]
        public class PromoBannerSettings
        {
            [InspectorCollapsedFoldout]
            [InspectorComment(CommentType.None, "Настройки анимации баннера.")]
            [InspectorMargin(20)]
            [ShowInInspector]
            public PromoPrefabAnimationSettings animation;

            [InspectorCollapsedFoldout]
            [InspectorComment(CommentType.None, "Параметры эффекта нажатия на кнопку перехода.")]
            [InspectorMargin(20)]
            [ShowInInspector]
            public TouchEffectParameters appLinkBtnTouchEffect;

            [InspectorCollapsedFoldout]
            [InspectorComment(CommentType.None, "Параметры эффекта нажатия на кнопку закрытия менюхи.")]
            [InspectorMargin(20)]
            [ShowInInspector]
            public TouchEffectParameters closeBtnTouchEffect;

            [InspectorOrder(0.1)]
            [InspectorComment(CommentType.None, "Путь к баннеру по умолчанию в Resources.")]
            [ShowInInspector]
            public string uriDefaultBanner => "UI/cp_default_banner";

            [InspectorOrder(0.2)]
            [InspectorComment(CommentType.None, "Путь к файлу с настройками баннера в Resources.")]
            [ShowInInspector]
            public string uriSettingsAsset => "UI/cp_banner_settings";

            [InspectorOrder(0.3)]
            [InspectorMargin(10)]
            [InspectorComment(CommentType.None, "Тип баннера в системе менюшек.")]
            [ShowInInspector]
            public CyreDorUIViewMode uiViewMode = CyreDorUIViewMode.CrossPromotionView;

            [InspectorOrder(0.3)]
            [ShowInInspector]
            [InspectorComment(CommentType.None, "Использовать стандартный UI Container для баннеров.")]
            public bool useDefaultUIContainer = true;

            [InspectorOrder(0.3)]
            [ShowInInspector]
            [InspectorComment(CommentType.None, "Применить дополнительный скейл к баннеру.")]
            public Vector3 additionalScale = Vector3.one;
        }
    }
}
