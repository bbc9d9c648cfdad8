using System;
using System.Collections.Generic;
using System.Drawing;

/// <summary>
/// A map: layers drawn on the Display it was made for, its rules and its flags
/// </summary>
[Serializable]
public abstract class MapBase
{
    [NonSerialized]
    public Display m_Display;

    private HashSet<int> m_MapFlags = new HashSet<int>();

    protected MapBase(Display disp)
    {
        m_Display = disp;
    }

    /// <summary>
    /// Returns the part of the map shown on the Display
    /// </summary>
    public Rectangle CurrentView
    {
        get { return m_Display.ClientRectangle; }
    }

    public abstract short ScrollMarginLeft { get; }
    public abstract short ScrollMarginTop { get; }
    public abstract short ScrollMarginRight { get; }
    public abstract short ScrollMarginBottom { get; }

    protected abstract void Draw();
    public abstract void ExecuteRules();
    public abstract void Scroll(Point position);

    /// <summary>
    /// Draws this frame of the map; the game loop calls it after the map's rules
    /// </summary>
    public void Render()
    {
        Draw();
    }

    public bool IsMapFlagOn(int nFlag)
    {
        return m_MapFlags.Contains(nFlag);
    }

    public void SetMapFlag(int nFlag, bool bValue)
    {
        if (bValue)
            m_MapFlags.Add(nFlag);
        else
            m_MapFlags.Remove(nFlag);
    }
}
