using System;
using System.Collections.Generic;
using System.Drawing;
using Game;

/// <summary>
/// A layer of a map: its position, its sprites and their categories
/// </summary>
[Serializable]
public abstract class LayerBase
{
    public SpriteCollection m_Sprites;
    public LayerSpriteCategoriesBase m_SpriteCategories;
    public Point m_Position;

    private MapBase m_Map;
    private List<SpriteBase> m_Injected = new List<SpriteBase>();

    protected LayerBase(MapBase map, Point position)
    {
        m_Map = map;
        m_Position = position;
    }

    public MapBase ParentMap
    {
        get { return m_Map; }
    }

    /// <summary>
    /// Moves the layer; an axis given as int.MinValue stays where it is
    /// </summary>
    public void Move(Point position)
    {
        if (position.X != int.MinValue)
            m_Position.X = position.X;
        if (position.Y != int.MinValue)
            m_Position.Y = position.Y;
    }

    /// <summary>
    /// Takes the active sprites to be drawn with the layer
    /// </summary>
    public void InjectSprites()
    {
        foreach (SpriteBase sprite in m_Sprites)
            if (sprite.isActive)
                m_Injected.Add(sprite);
    }

    public void ClearInjections()
    {
        m_Injected.Clear();
    }

    /// <summary>
    /// Runs the rules of the active sprites
    /// </summary>
    public void ProcessSprites()
    {
        for (int i = 0; i < m_Sprites.Count; i++)
            if (m_Sprites[i].isActive)
                m_Sprites[i].ProcessRules();
    }

    protected void DrawInjections()
    {
        foreach (SpriteBase sprite in m_Injected)
            sprite.Draw(m_Map.m_Display, m_Position);
    }
}

/// <summary>
/// A layer of columns×rows tiles, each a byte indexing the layer's tileset. No map data exists,
/// so every tile is 0.
/// </summary>
[Serializable]
public class ByteLayer : LayerBase
{
    private Tileset m_Tileset;
    private int m_nColumns;
    private byte[] m_Tiles;

    /// <summary>
    /// The buffers, virtual size, scroll rate, name and the two values after the scroll rate
    /// (Int32.MaxValue, or 0 on the sprite layer) are taken as the maps give them; nothing reads
    /// them.
    /// </summary>
    public ByteLayer(Tileset tileset, MapBase map, int nLeftBuffer, int nTopBuffer, int nRightBuffer, int nBottomBuffer, int nColumns, int nRows, int nVirtualColumns, int nVirtualRows, Point position, SizeF scrollRate, int nReserved1, int nReserved2, string name)
        : base(map, position)
    {
        m_Tileset = tileset;
        m_nColumns = nColumns;
        m_Tiles = new byte[nColumns * nRows];
    }

    /// <summary>
    /// Draws the tiles at the layer's position, then the injected sprites
    /// </summary>
    public void Draw()
    {
        Display disp = ParentMap.m_Display;
        Frameset fs = m_Tileset.GetFrameset(disp);
        int w = m_Tileset.TileWidth, h = m_Tileset.TileHeight;
        for (int i = 0; i < m_Tiles.Length; i++)
        {
            int nFrame = m_Tileset[m_Tiles[i]].CurrentFrame;
            if (nFrame >= 0)
                fs.Draw(disp, nFrame, new Rectangle(m_Position.X + i % m_nColumns * w, m_Position.Y + i / m_nColumns * h, w, h));
        }
        DrawInjections();
    }
}
