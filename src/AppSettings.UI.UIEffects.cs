/*
 * Groups the default visual effect parameters: screen fading, and the dimming backdrops behind the
 * parental gate and the cross-promotion banner.
 */
using System;
using FullInspector;
using Mage;
using Mage.Effects;

public partial class AppSettings
{
    [Serializable]
    public class EffectSettings
    {
        [InspectorTooltip("Параметры по умолчанию для ScreenFading")]
        public FadingParams fading;

        [InspectorTooltip("Параметры по умолчанию для фона затемнения Parental Gate")]
        public BackScreenParams parentalGateBackScreen;
        [InspectorTooltip("Параметры по умолчанию для фона затемнения банера Cross Promotion")]
        public BackScreenParams crossPromoBannerBackScreen;
    }
}
