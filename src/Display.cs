using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using OpenTK.Input;

/// <summary>
/// The 640×480 game surface in the game window. Maps draw into its back buffer and Flush shows
/// it. It keeps which keys are held, and the map that a plan asked to switch to.
/// </summary>
public class Display : Control
{
    public Bitmap m_BackBuffer = new Bitmap(640, 480);
    public Graphics m_Graphics;
    public Type m_NextMap;
    public bool m_bNewMapInstance;

    private HashSet<Key> m_KeysHeld = new HashSet<Key>();

    public Display()
    {
        Size = m_BackBuffer.Size;
        m_Graphics = Graphics.FromImage(m_BackBuffer);
        m_Graphics.InterpolationMode = InterpolationMode.NearestNeighbor;
        SetStyle(ControlStyles.Opaque | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
    }

    /// <summary>
    /// Shows what this frame drew
    /// </summary>
    public void Flush()
    {
        Refresh();
    }

    /// <summary>
    /// Takes every key as input, so that the arrow keys reach the game window's key events
    /// </summary>
    protected override bool IsInputKey(Keys keyData)
    {
        return true;
    }

    protected override void OnPaint(PaintEventArgs e)
    {
        e.Graphics.DrawImageUnscaled(m_BackBuffer, 0, 0);
    }

    /// <summary>
    /// Records a key of the game window going down or up, under its OpenTK name
    /// </summary>
    public void SetKey(Keys key, bool bDown)
    {
        Key k;
        if (!Enum.TryParse(key.ToString(), out k))
            return;
        if (bDown)
            m_KeysHeld.Add(k);
        else
            m_KeysHeld.Remove(k);
    }

    public bool IsKeyPressed(Key key)
    {
        return m_KeysHeld.Contains(key);
    }
}
