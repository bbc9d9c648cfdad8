/// <summary>
/// A tile of a tileset: the frame of the tileset's frameset it shows, and its categories
/// </summary>
public abstract class TileBase
{
    /// <summary>
    /// Returns whether the tile belongs to the category. No tile is given a category.
    /// </summary>
    public virtual bool IsMember(TileCategoryName category)
    {
        return false;
    }

    /// <summary>
    /// Returns the frame to draw now, or -1 to draw nothing
    /// </summary>
    public abstract int CurrentFrame { get; }
}

/// <summary>
/// A tile that always shows one frame
/// </summary>
public class SimpleTile : TileBase
{
    private int m_nFrame;

    public SimpleTile(int nFrame)
    {
        m_nFrame = nFrame;
    }

    public override int CurrentFrame
    {
        get { return m_nFrame; }
    }
}

/// <summary>
/// The tile that draws nothing
/// </summary>
public class EmptyTile : TileBase
{
    public static readonly EmptyTile Value = new EmptyTile();

    private EmptyTile()
    {
    }

    public override int CurrentFrame
    {
        get { return -1; }
    }
}

/// <summary>
/// A tile whose frame is picked by the current value of a counter
/// </summary>
public class AnimTile : TileBase
{
    private Counter m_Counter;
    private TileFrame[] m_Frames;

    public AnimTile(Counter counter, params TileFrame[] frames)
    {
        m_Counter = counter;
        m_Frames = frames;
    }

    public override int CurrentFrame
    {
        get { return TileFrame.GetFrame(m_Frames, m_Counter.CurrentValue); }
    }
}

/// <summary>
/// One frame of an animation: the accumulated duration up to its end, then the frame index
/// </summary>
public struct TileFrame
{
    private int m_nDuration;
    private int m_nFrame;

    public TileFrame(int nDuration, int nFrame)
    {
        m_nDuration = nDuration;
        m_nFrame = nFrame;
    }

    /// <summary>
    /// Returns the frame shown at a value: the first whose duration is above the value, which
    /// is taken modulo the last duration.
    /// </summary>
    public static int GetFrame(TileFrame[] frames, int nValue)
    {
        nValue %= frames[frames.Length - 1].m_nDuration;
        int i = 0;
        while (frames[i].m_nDuration <= nValue)
            i++;
        return frames[i].m_nFrame;
    }
}
