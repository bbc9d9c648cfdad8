using System;

/// <summary>
/// The categories a tile can belong to
/// </summary>
public enum TileCategoryName
{
    Solid,
}

/// <summary>
/// The shape that a solidity gives a tile
/// </summary>
[Serializable]
public abstract class TileShape
{
}

[Serializable]
public class SolidTileShape : TileShape
{
    public static readonly SolidTileShape Value = new SolidTileShape();
}

[Serializable]
public class EmptyTileShape : TileShape
{
    public static readonly EmptyTileShape Value = new EmptyTileShape();
}

/// <summary>
/// Gives the tiles of a category a shape
/// </summary>
[Serializable]
public class SolidityMapping
{
    public TileCategoryName category;
    public TileShape shape;

    public SolidityMapping(TileCategoryName category, TileShape shape)
    {
        this.category = category;
        this.shape = shape;
    }
}
