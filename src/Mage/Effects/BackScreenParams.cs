using System;

namespace Mage.Effects
{
    /// <summary>
    /// Default dimmed back screen of a view; the settings only carry it.
    /// </summary>
    [Serializable]
    public class BackScreenParams
    {
    }
}
