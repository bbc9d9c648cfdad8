using System;
using OpenTK.Input;

/// <summary>
/// A plan placed on a layer: rules run with the layer's
/// </summary>
[Serializable]
public abstract class PlanBase
{
    /// <summary>
    /// A tile that the plan covers
    /// </summary>
    public struct Coordinate
    {
    }

    public abstract LayerBase ParentLayer { get; }
    protected abstract Coordinate[] Coordinates { get; }
    public abstract void ExecuteRules();

    protected bool IsKeyPressed(Key key)
    {
        return ParentLayer.ParentMap.m_Display.IsKeyPressed(key);
    }

    /// <summary>
    /// Asks the game loop to make a map of this type current after this frame's rules.
    /// bNewInstance: true makes a new map; false takes the one made before, if there is one.
    /// </summary>
    protected void SwitchToMap(Type mapType, bool bNewInstance)
    {
        ParentLayer.ParentMap.m_Display.m_NextMap = mapType;
        ParentLayer.ParentMap.m_Display.m_bNewMapInstance = bNewInstance;
    }

    protected bool IsMapFlagOn(int nFlag)
    {
        return ParentLayer.ParentMap.IsMapFlagOn(nFlag);
    }

    protected void SetMapFlag(int nFlag, bool bValue)
    {
        ParentLayer.ParentMap.SetMapFlag(nFlag, bValue);
    }
}
