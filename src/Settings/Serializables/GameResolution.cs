using System;

namespace WELRENIX.Settings.Serializables
{
    /// <summary>
    /// Screen resolution in pixels.
    /// </summary>
    [Serializable]
    public class GameResolution
    {
    }
}
