using System;

namespace Mage.Effects
{
    /// <summary>
    /// Default screen fading; the settings only carry it.
    /// </summary>
    [Serializable]
    public class FadingParams
    {
    }
}
