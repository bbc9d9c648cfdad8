using System.Collections.Generic;
using System.Drawing;

/// <summary>
/// A sheet of frames laid in one row, loaded from the embedded resource of its name
/// </summary>
public class Frameset
{
    private static Dictionary<string, Frameset> m_Loaded = new Dictionary<string, Frameset>();

    private Bitmap m_Sheet;

    private Frameset(Bitmap sheet)
    {
        m_Sheet = sheet;
    }

    /// <summary>
    /// Returns the named frameset, loading it on the first call only. The frames are plain
    /// bitmaps, so one load serves every Display.
    /// </summary>
    public static Frameset GetFrameset(string name, Display disp)
    {
        Frameset fs;
        if (!m_Loaded.TryGetValue(name, out fs))
        {
            fs = new Frameset(new Bitmap(typeof(Frameset).Assembly.GetManifestResourceStream(name + ".png")));
            m_Loaded[name] = fs;
        }
        return fs;
    }

    /// <summary>
    /// Draws a frame, the cell of the destination's size at that place in the row
    /// </summary>
    public void Draw(Display disp, int nFrame, Rectangle dest)
    {
        disp.m_Graphics.DrawImage(m_Sheet, dest, nFrame * dest.Width, 0, dest.Width, dest.Height, GraphicsUnit.Pixel);
    }
}
