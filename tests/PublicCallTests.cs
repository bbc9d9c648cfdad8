/*
 * Calls the game's public members directly, without a GameWindow: scrolling and clamping maps,
 * serializing the shared tilesets, looking up tile shapes by solidity, setting a counter, and
 * adding sprites to a layer at run time. Maps are built on a bare Display, and layers and sprites
 * are stepped by calling ProcessSprites and Render by hand.
 */
using System;
using System.Drawing;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Game;
using Sprites;
using Xunit;

/// <summary>
/// The game's public classes called directly
/// </summary>
public class PublicCallTests
{
    /// <summary>
    /// A tile in the Solid category, which no tileset holds
    /// </summary>
    class SolidTile : TileBase
    {
        /// <summary>
        /// Answers true only for the Solid category and always shows frame 0, giving Solidity a
        /// tile whose category is known.
        /// </summary>
        public override bool IsMember(TileCategoryName category) { return category == TileCategoryName.Solid; }
        public override int CurrentFrame { get { return 0; } }
    }

    [Fact]
    public void ScrollClampsAsWrittenAndMovesEveryLayer()
    {
        using (Display disp = new Display())
        {
            GameMap_Map game = new GameMap_Map(disp);
            TitleScreenMap_Map title = new TitleScreenMap_Map(disp);
            MapBase[] maps = { game, title };
            LayerBase[][] layers = {
                new LayerBase[] { game.GameBGLyr, game.GameSpriteLyr, game.GameTextLyr },
                new LayerBase[] { title.TitleScreenBGLyr, title.TitleScreenDrawLyr, title.TitleScreenTextLyr } };
            // The game's widest layer is the view's width; the title's draw layer is 3200 pixels wide.
            int[] leftmost = { 0, 640 - 3200 };
            for (int i = 0; i < maps.Length; i++)
            {
                foreach (LayerBase layer in layers[i])
                    layer.Move(new Point(-50, -60));
                // X is exempt and kept; every layer is the view's height, so Y -10 becomes 0.
                maps[i].Scroll(new Point(int.MinValue, -10));
                foreach (LayerBase layer in layers[i])
                    Assert.Equal(new Point(-50, 0), layer.m_Position);
                // For the game, -100 is past its leftmost 0 and becomes 0; for the title, it lies
                // within -2560 and is kept.
                maps[i].Scroll(new Point(-100, int.MinValue));
                foreach (LayerBase layer in layers[i])
                    Assert.Equal(new Point(Math.Max(-100, leftmost[i]), 0), layer.m_Position);
                // -5000 is past each map's leftmost and clamps to it.
                maps[i].Scroll(new Point(-5000, int.MinValue));
                foreach (LayerBase layer in layers[i])
                    Assert.Equal(new Point(leftmost[i], 0), layer.m_Position);
                // 700 is past the right side and clamps to 0.
                maps[i].Scroll(new Point(700, int.MinValue));
                foreach (LayerBase layer in layers[i])
                    Assert.Equal(new Point(0, 0), layer.m_Position);
            }
        }
    }

    [Fact]
    public void TilesetReadsBackAsTheSharedInstance()
    {
        // Two object graphs go into one stream in turn; reading them back in the same order yields
        // the very instances held by the static fields, both alone and inside an array.
        BinaryFormatter formatter = new BinaryFormatter();
        MemoryStream stream = new MemoryStream();
        formatter.Serialize(stream, Tileset.GameTiles);
        formatter.Serialize(stream, new object[] { Tileset.CoolText, Tileset.FireText, Tileset.HUDTiles });
        stream.Position = 0;
        Assert.Same(Tileset.GameTiles, formatter.Deserialize(stream));
        object[] held = (object[])formatter.Deserialize(stream);
        Assert.Same(Tileset.CoolText, held[0]);
        Assert.Same(Tileset.FireText, held[1]);
        Assert.Same(Tileset.HUDTiles, held[2]);
    }

    [Fact]
    public void SolidityGivesTheShapeOfTheFirstMappingThatHoldsTheTile()
    {
        // The Standard solidity maps the Solid category to the solid shape; a tile in no category,
        // and any tile under UndefinedSolidity, get the empty shape.
        Assert.Same(SolidTileShape.Value, Solidity.Standard.GetCurrentTileShape(new SolidTile()));
        Assert.Same(EmptyTileShape.Value, Solidity.Standard.GetCurrentTileShape(Tileset.GameTiles[4]));
        Assert.Same(EmptyTileShape.Value, Solidity.UndefinedSolidity.GetCurrentTileShape(new SolidTile()));
    }

    [Fact]
    public void CounterClampsAndItsAnimTileShowsTheFrameItPicks()
    {
        Counter counter = Counter.VerbAnimCounter;
        try
        {
            // GameTiles[1] shows frame 2 plus the counter value for 0 to 3; values outside that
            // range are clamped, 9 to 3 and -1 to 0.
            int[] shown = new int[4];
            for (int value = 0; value < 4; value++)
            {
                counter.CurrentValue = value;
                shown[value] = Tileset.GameTiles[1].CurrentFrame;
            }
            Assert.Equal(new[] { 2, 3, 4, 5 }, shown);
            counter.CurrentValue = 9;
            Assert.Equal(3, counter.CurrentValue);
            counter.CurrentValue = -1;
            Assert.Equal(0, counter.CurrentValue);
            // GameTiles[3] returns -1, the frame value that draws nothing.
            Assert.Equal(-1, Tileset.GameTiles[3].CurrentFrame);
        }
        finally
        {
            // VerbAnimCounter is static, so its value is reset for other tests.
            counter.CurrentValue = 0;
        }
    }

    [Fact]
    public void RunTimeSpritesJoinTheirLayerAndLeaveTheirCategory()
    {
        using (Display disp = new Display())
        {
            GameMap_Map map = new GameMap_Map(disp);
            GameMap_Map.GameSpriteLyr_Lyr layer = map.GameSpriteLyr;
            // Making a sprite adds it to its layer after the map's two, at index 2; starting at
            // animation step 21, one ProcessSprites moves it to 22.
            Player player = new Player(layer, 64, 64, 0, 0, 0, 21, true, disp, Solidity.UndefinedSolidity, -1, true);
            Assert.Same(player, layer.m_Sprites[2]);
            layer.ProcessSprites();
            Assert.Equal(22, player.frame);
            map.Render();
            // At (64, 64) the 32-pixel cell's centre is (80, 80), where frame 1 is expected.
            Assert.Equal(GameTests.FrameColor("GameFrames", 1), disp.m_BackBuffer.GetPixel(80, 80));

            Verb verb = new Verb(layer, 0, 0, 0, 0, 0, 0, true, disp, Solidity.UndefinedSolidity, -1, true);
            Assert.Same(verb, layer.m_Sprites[3]);
            Assert.Contains(verb, layer.m_SpriteCategories.collider);
            // Removal takes only this verb out of the collider category; the map's own verb at
            // index 0 stays.
            verb.RemoveFromCategories();
            Assert.DoesNotContain(verb, layer.m_SpriteCategories.collider);
            Assert.Contains(layer.m_Sprites[0], layer.m_SpriteCategories.collider);

            player.moveright = player.moveup = 1;
            // ClearParameters sets all four move flags back to 0.
            player.ClearParameters();
            Assert.Equal(new[] { 0, 0, 0, 0 }, new[] { player.movedown, player.moveleft, player.moveright, player.moveup });
        }
    }
}
