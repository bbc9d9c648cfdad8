/// <summary>
/// Holds an integer clamped to the range zero to its maximum, and exposes four shared static
/// instances for the HUD frame and for player, verb and obstacle animations.
/// </summary>
public class Counter
{
    /// <summary>
    /// Stores both arguments unchecked, so the starting value may lie outside the range until the
    /// first set.
    /// </summary>
    public Counter(int nValue, int nMax)
    {
        m_nValue = nValue;
        m_nMax = nMax;
    }

    private int m_nValue;
    private int m_nMax;

    public int CurrentValue
    {
        get { return m_nValue; }
        // Clamps rather than rejects: with a maximum of 23, setting 30 stores 23 and setting -2
        // stores 0.
        set
        {
            if (value <= m_nMax)
            {
                if (value >= 0)
                    m_nValue = value;
                else
                    m_nValue = 0;
            }
            else
                m_nValue = m_nMax;
        }
    }

    public int MaxValue
    {
        get { return m_nMax; }
    }

    public static Counter HUDFrameCounter
    {
        get { return m_HUDFrameCounter; }
    }

    public static Counter PlayerAnimCounter
    {
        get { return m_PlayerAnimCounter; }
    }

    public static Counter VerbAnimCounter
    {
        get { return m_VerbAnimCounter; }
    }

    public static Counter ObstacleAnimCounter
    {
        get { return m_ObstacleAnimCounter; }
    }

    private static Counter m_HUDFrameCounter = new Counter(1, 1);
    private static Counter m_PlayerAnimCounter = new Counter(0, 23);
    private static Counter m_VerbAnimCounter = new Counter(0, 3);
    private static Counter m_ObstacleAnimCounter = new Counter(0, 9);
}
