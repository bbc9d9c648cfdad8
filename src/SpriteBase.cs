using System;
using System.Collections.Generic;
using System.Drawing;
using OpenTK.Input;
using Game;

public enum SpriteAnimationType
{
    /// <summary>
    /// One animation step a call
    /// </summary>
    ByFrame,
}

/// <summary>
/// A sprite on a layer: its place, velocity, state and animation step
/// </summary>
[Serializable]
public abstract class SpriteBase
{
    public double x;
    public double y;
    public double dx;
    public double dy;
    public int state;
    public int frame;
    public bool isActive;

    private LayerBase m_Layer;

    /// <summary>
    /// The solidity and color are taken as the layers give them; nothing reads them.
    /// </summary>
    protected SpriteBase(LayerBase layer, double x, double y, double dx, double dy, int state, int frame, bool active, Solidity solidity, int color)
    {
        m_Layer = layer;
        this.x = x;
        this.y = y;
        this.dx = dx;
        this.dy = dy;
        this.state = state;
        this.frame = frame;
        isActive = active;
    }

    public LayerBase ParentLayer
    {
        get { return m_Layer; }
    }

    public abstract SpriteState this[int state] { get; }
    public abstract int SolidWidth { get; }
    public abstract int SolidHeight { get; }
    public abstract void ClearParameters();
    public abstract void RemoveFromCategories();
    protected abstract void ExecuteRules();

    /// <summary>
    /// Returns the frame that the current state shows at the current animation step
    /// </summary>
    public int CurrentFrame
    {
        get { return TileFrame.GetFrame(this[state].Frames, frame); }
    }

    internal void ProcessRules()
    {
        ExecuteRules();
    }

    internal void Draw(Display disp, Point origin)
    {
        SpriteState st = this[state];
        st.Frameset.Draw(disp, CurrentFrame, new Rectangle(origin.X + (int)x, origin.Y + (int)y, st.Width, st.Height));
    }

    protected bool IsKeyPressed(Key key)
    {
        return ParentLayer.ParentMap.m_Display.IsKeyPressed(key);
    }

    protected void Animate(SpriteAnimationType type)
    {
        frame++;
    }

    /// <summary>
    /// Returns whether the solid rectangles of the two sprites overlap
    /// </summary>
    protected bool TestCollisionRect(SpriteBase other)
    {
        return x < other.x + other.SolidWidth && other.x < x + SolidWidth
            && y < other.y + other.SolidHeight && other.y < y + SolidHeight;
    }

    protected void MoveByVelocity()
    {
        x += dx;
        y += dy;
    }

    protected bool IsInState(int nFirst, int nLast)
    {
        return state >= nFirst && state <= nLast;
    }

    public void AlterXVelocity(double delta)
    {
        dx += delta;
    }
}

/// <summary>
/// How a sprite looks in one state: its size, frames, solid box and animation
/// </summary>
public class SpriteState
{
    public readonly int Width;
    public readonly int Height;
    public readonly Frameset Frameset;
    public readonly TileFrame[] Frames;

    private Rectangle m_SolidBox;

    public SpriteState(int nWidth, int nHeight, Frameset frameset, Rectangle solidBox, TileFrame[] frames)
    {
        Width = nWidth;
        Height = nHeight;
        Frameset = frameset;
        m_SolidBox = solidBox;
        Frames = frames;
    }

    public int SolidWidth
    {
        get { return m_SolidBox.Width; }
    }

    public int SolidHeight
    {
        get { return m_SolidBox.Height; }
    }
}

[Serializable]
public class SpriteCollection : List<SpriteBase>
{
    public SpriteCollection(SpriteBase[] sprites)
        : base(sprites)
    {
    }
}
