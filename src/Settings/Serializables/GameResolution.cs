using System;

namespace WELRENIX.Settings.Serializables
{
    /// <summary>
    /// Screen resolution in pixels.
    /// </summary>
    [Serializable]
    public class GameResolution
    {
        public int Width { get; set; }
        public int Height { get; set; }
    }
}
