using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Takes a picture of the battle screen and keeps it as PNG data, to be written to the device or
/// posted. The capture is done by the camera's next rendered frame being read back; until then
/// IsBuildingScreenshot is true.
/// </summary>
public class BattleScreenshot
{
    protected Game m_game;
    protected GameObject m_camera;
    protected FastTexture m_texFrame;
    protected FastTexture m_texLogo;
    protected FastTexture m_texQRcode;
    protected AngelFont m_font;
    protected bool m_bBuilding;
    protected byte[] m_png;

    public BattleScreenshot(Game game, GameObject camera, FastTexture texFrame, FastTexture texLogo, FastTexture texQRcode, AngelFont font)
    {
        m_game = game;
        m_camera = camera;
        m_texFrame = texFrame;
        m_texLogo = texLogo;
        m_texQRcode = texQRcode;
        m_font = font;
    }

    public bool IsBuildingScreenshot()
    {
        return m_bBuilding;
    }

    public bool HaveScreenshot()
    {
        return m_png != null;
    }

    public byte[] GetScreenshotPNG()
    {
        return m_png;
    }

    /// <summary>
    /// Reads the screen into a texture and keeps it as PNG.
    /// </summary>
    public void StartScreenshotCapturing()
    {
        m_bBuilding = true;
        Texture2D picture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
        picture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        picture.Apply();
        m_png = picture.EncodeToPNG();
        m_bBuilding = false;
    }

    /// <summary>
    /// Saves the picture in the game's data folder under a name made from the current time.
    /// </summary>
    public void WriteScreenshotToFile(byte[] png)
    {
        string path = Path.Combine(Application.persistentDataPath, "Screenshot_" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".png");
        File.WriteAllBytes(path, png);
    }
}
