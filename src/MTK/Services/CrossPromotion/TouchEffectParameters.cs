using System;

namespace MTK.Services.CrossPromotion
{
    /// <summary>
    /// Touch effect of a promo icon or button; the settings only carry it.
    /// </summary>
    [Serializable]
    public class TouchEffectParameters
    {
    }
}
