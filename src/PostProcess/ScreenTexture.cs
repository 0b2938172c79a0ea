/*
 * Holds one texture that OnGUI stretches over the whole screen, tinted by CurrentColor, while Draw
 * is set. The fade effects drive it through CreateTexture, CurrentColor, Draw and DestroyTexture.
 * A separate optional loading texture is drawn in the bottom-right corner on every GUI pass,
 * whether Draw is set or not. There is one instance, created on first access and kept across scene
 * loads.
 */
using UnityEngine;
using WELRENIX.Main;

namespace WELRENIX.PostProcess
{
    public class ScreenTexture : WelrenixBase
    {
        public static ScreenTexture Instance
        {
            get
            {
                if (m_instance == null)
                {
                    // Created lazily and marked DontDestroyOnLoad so the overlay survives a scene
                    // change.
                    m_instance = WelrenixBase.CreateInstance<ScreenTexture>();
                    DontDestroyOnLoad(m_instance.gameObject);
                }
                return m_instance;
            }
        }

        public bool isReady
        {
            // Every texture operation checks this, and it turns false again after DestroyTexture.
            get { return m_texture != null; }
        }

        public Color CurrentColor { get; set; }
        public bool Draw { get; set; }

        public void CreateTexture(Color textureColor)
        {
            // Does nothing if a texture exists, so a second caller keeps the first texture and its
            // colour.
            if(isReady) return;

            m_texture = new Texture2D(1, 1);
            m_texture.SetPixel(1, 1, textureColor);
            m_texture.Apply();
        }

        public Texture2D CreateTexture(int pixelWidth, int pixelHeight, Color color)
        {
	        // Returns the existing texture unchanged and ignores the new size and colour.
	        if(isReady)
		        return m_texture;

            m_texture = new Texture2D(pixelWidth, pixelHeight);
            // Point filtering keeps each texel a hard block when stretched; example: a 4x3 texture
            // over 1920x1080 gives 480x360 blocks.
            m_texture.filterMode = FilterMode.Point;

            for (var ix = 0; ix < pixelWidth; ++ix){
	            for (var iy = 0; iy < pixelHeight; ++iy)
                    m_texture.SetPixel(ix, iy, color);
            }

            m_texture.Apply();
            return m_texture;
        }

	    public void SetPixelColor(int x, int y, Color color)
	    {
		    // Ignored when no texture exists; the change shows only after ApplyChangesToTexture.
		    if(isReady) 
                m_texture.SetPixel(x, y, color);
	    }

	    public void ApplyChangesToTexture()
	    {
		    if(isReady) 
                m_texture.Apply();
	    }

        public void DestroyTexture()
        {
            if (isReady)
            {
                // Also clears Draw, so OnGUI stops drawing once the reference is dropped.
                Destroy(m_texture);
                Draw = false;
                m_texture = null;
            }
        }

        private void OnGUI()
        {
            if (Draw && isReady)
            {
                // GUI.color tints the stretched texture and stays in effect for the loading
                // texture drawn next.
                UnityEngine.GUI.color = CurrentColor;
                UnityEngine.GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), m_texture);
            }

            // Also draw the loading texture... if it exists
            if (m_loadingTexture != null)
            {
                // Drawn at its native size, with its bottom-right corner on the screen's
                // bottom-right corner.
                UnityEngine.GUI.DrawTexture(
                    new Rect(Screen.width - m_loadingTexture.width, Screen.height - m_loadingTexture.height,
                        m_loadingTexture.width, m_loadingTexture.height), m_loadingTexture);
            }
        }

        /// <summary>
        /// Pass null to use no loading texture at all.
        /// </summary>
        /// <param name="texture"></param>
        public void SetLoadingTexture(Texture2D texture)
        {
            m_loadingTexture = texture;
        }

        private Texture2D m_loadingTexture = null;

        private static ScreenTexture m_instance = null;		// our quick and dirty singleton
        private Texture2D m_texture;
    }
}
