/*
 * Drives the game through GameWindow.RunFrame one frame at a time, holding and releasing keys with
 * Display.SetKey as the window's key events do, then checks positions, states, animation frames
 * and back-buffer pixels. Expected colours come from FrameColor, which draws a single frame alone,
 * so a pixel check compares against that frame's look rather than a fixed colour. Parallel runs
 * are turned off for the assembly because some tests set static counters that other tests' drawing
 * reads.
 */
using System.Drawing;
using System.Windows.Forms;
using Game;
using Sprites;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The game as the window runs it, a frame at a time, with keys set as the window sets them
/// </summary>
public class GameTests
{
    /// <summary>
    /// Draws the frame into a 32×32 cell at the origin of a fresh Display and reads its centre
    /// pixel; Frameset.Draw takes the source cell at x = frame × 32, so frame 8 comes from sheet
    /// pixels 256 to 287.
    /// </summary>
    internal static Color FrameColor(string frameset, int frame)
    {
        using (Display disp = new Display())
        {
            Frameset.GetFrameset(frameset, disp).Draw(disp, frame, new Rectangle(0, 0, 32, 32));
            return disp.m_BackBuffer.GetPixel(16, 16);
        }
    }

    /// <summary>
    /// Reads the centre of a 32-pixel cell drawn at the truncated position, which matches a
    /// sprite's pixels only while its layer sits at (0, 0).
    /// </summary>
    static Color PixelAt(GameWindow window, double x, double y)
    {
        return window.m_Display.m_BackBuffer.GetPixel((int)x + 16, (int)y + 16);
    }

    /// <summary>
    /// Starts the game and presses Space on the title screen, so the next frame runs the game map
    /// </summary>
    static GameWindow StartGameMap()
    {
        // RunFrame runs the title's rules with Space held and switches maps after drawing, so the
        // game map's rules have not run yet; Space is released so it is not held during the first
        // game frame.
        GameWindow window = new GameWindow();
        window.m_Display.SetKey(Keys.Space, true);
        window.RunFrame();
        window.m_Display.SetKey(Keys.Space, false);
        return window;
    }

    /// <summary>
    /// The game sprite layer holds the verb at index 0 and the player at index 1.
    /// </summary>
    static Verb VerbOf(GameWindow window)
    {
        return (Verb)((GameMap_Map)window.m_CurrentMap).m_GameSpriteLyr.m_Sprites[0];
    }

    static Player PlayerOf(GameWindow window)
    {
        return (Player)((GameMap_Map)window.m_CurrentMap).m_GameSpriteLyr.m_Sprites[1];
    }

    [Fact]
    public void StartOpensTheTitleScreenAndDrawsItsLayers()
    {
        using (GameWindow window = new GameWindow())
        {
            Assert.Equal(new Size(640, 480), window.ClientSize);
            Assert.IsType<TitleScreenMap_Map>(window.m_CurrentMap);
            // The back buffer holds nothing drawn until one frame renders.
            window.RunFrame();
            // The HUD layers show HUD frame 0; the text layer's empty tiles draw nothing over them.
            Assert.Equal(FrameColor("HUDFrames", 0), window.m_Display.m_BackBuffer.GetPixel(639, 479));
        }
    }

    [Fact]
    public void SpaceSwitchesToTheGameMapAfterTheFrame()
    {
        using (GameWindow window = new GameWindow())
        {
            window.RunFrame();
            Assert.IsType<TitleScreenMap_Map>(window.m_CurrentMap);
            window.m_Display.SetKey(Keys.Space, true);
            // With Space held, the switch happens within this same RunFrame, and the new map is
            // built with the window's own Display.
            window.RunFrame();
            Assert.IsType<GameMap_Map>(window.m_CurrentMap);
            Assert.Same(window.m_Display, window.m_CurrentMap.m_Display);
        }
    }

    [Fact]
    public void GameMapStartRunsInitPlanOnce()
    {
        using (GameWindow window = StartGameMap())
        {
            // The first game frame sets the move flags and steps the verb to 194; clearing
            // moveright and running again shows the flags are not set a second time, while the
            // verb keeps stepping by 2.
            window.RunFrame();
            Player player = PlayerOf(window);
            Assert.Equal(new[] { 0, 1, 1, 1 }, new[] { player.moveleft, player.moveright, player.moveup, player.movedown });
            Assert.Equal(194, VerbOf(window).x);
            player.moveright = 0;
            window.RunFrame();
            Assert.Equal(0, player.moveright);
            Assert.Equal(196, VerbOf(window).x);
        }
    }

    [Fact]
    public void ArrowKeysMoveThePlayerInItsEnabledDirectionsAndWrap()
    {
        using (GameWindow window = StartGameMap())
        {
            Player player = PlayerOf(window);
            window.m_Display.SetKey(Keys.Right, true);
            window.m_Display.SetKey(Keys.Down, true);
            // Right and Down each add 2, giving (306, 206); with moveleft 0, Left does nothing
            // next frame and only Up moves, to y 204.
            window.RunFrame();
            Assert.Equal(new[] { 306.0, 206.0 }, new[] { player.x, player.y });
            window.m_Display.SetKey(Keys.Right, false);
            window.m_Display.SetKey(Keys.Down, false);
            window.m_Display.SetKey(Keys.Left, true);
            window.m_Display.SetKey(Keys.Up, true);
            window.RunFrame();
            Assert.Equal(new[] { 306.0, 204.0 }, new[] { player.x, player.y });
            window.m_Display.SetKey(Keys.Left, false);

            // Up is still held, so y goes from 0 to -2 and wraps to 448.
            player.y = 0;
            window.RunFrame();
            Assert.Equal(448, player.y);
            window.m_Display.SetKey(Keys.Up, false);
            window.m_Display.SetKey(Keys.Right, true);
            window.m_Display.SetKey(Keys.Down, true);
            // From (608, 448), a step of 2 right and down wraps both axes to 0.
            player.x = 608;
            window.RunFrame();
            Assert.Equal(new[] { 0.0, 0.0 }, new[] { player.x, player.y });
        }
    }

    [Fact]
    public void PlayerAnimatesFramesZeroAndOneForTwentyTwoFramesEach()
    {
        using (GameWindow window = StartGameMap())
        {
            Player player = PlayerOf(window);
            // After n frames the animation step is n: steps 1 to 21 show frame 0, 22 to 43 show
            // frame 1, and 44 wraps back to frame 0.
            for (int n = 1; n <= 44; n++)
            {
                window.RunFrame();
                Assert.Equal(n % 44 < 22 ? 0 : 1, player.CurrentFrame);
            }
        }
    }

    [Fact]
    public void VerbMovesAnimatesAndWraps()
    {
        using (GameWindow window = StartGameMap())
        {
            Verb verb = VerbOf(window);
            // Frames run 2 to 5 for five steps each: n 1 to 4 gives 2, 5 to 9 gives 3, 15 to 19
            // gives 5, and 20 wraps to 2; twenty steps of 2 end at x 232.
            for (int n = 1; n <= 20; n++)
            {
                window.RunFrame();
                Assert.Equal(2 + n % 20 / 5, verb.CurrentFrame);
            }
            Assert.Equal(232, verb.x);
            verb.x = 608;
            window.RunFrame();
            Assert.Equal(0, verb.x);
        }
    }

    [Fact]
    public void PlayerTouchingTheVerbMakesItInactiveAndUnlocksLeft()
    {
        using (GameWindow window = StartGameMap())
        {
            window.RunFrame();
            Verb verb = VerbOf(window);
            Player player = PlayerOf(window);
            // Side by side after the verb's next step of 2: the solid boxes only meet at an edge.
            player.x = verb.x + 34;
            player.y = verb.y;
            window.RunFrame();
            Assert.Equal(0, verb.state);
            // After the verb's next step the gap is 29, so the boxes overlap.
            player.x = verb.x + 31;
            window.RunFrame();
            Assert.Equal((int)Verb.State.inactive, verb.state);
            Assert.Equal(8, verb.CurrentFrame);
            Assert.Equal(1, player.moveleft);
            // The inactive verb no longer moves while the player steps left by 2, and the verb is
            // still drawn, showing frame 8.
            double[] before = { verb.x, player.x };
            window.m_Display.SetKey(Keys.Left, true);
            window.RunFrame();
            Assert.Equal(new[] { before[0], before[1] - 2 }, new[] { verb.x, player.x });
            Assert.Equal(FrameColor("GameFrames", 8), PixelAt(window, verb.x, verb.y));
        }
    }

    [Fact]
    public void LayersDrawTheirTilesThenTheirSprites()
    {
        using (GameWindow window = StartGameMap())
        {
            Player player = PlayerOf(window);
            // One frame steps the animation to 22, where the player shows frame 1, while the tile
            // at (0, 0) shows frame 0.
            player.frame = 21;
            window.RunFrame();
            Assert.Equal(FrameColor("GameFrames", 1), PixelAt(window, player.x, player.y));
            Assert.Equal(FrameColor("GameFrames", 0), PixelAt(window, 0, 0));
            try
            {
                // The game tiles are all 0, an AnimTile that shows the frame its counter picks.
                Counter.PlayerAnimCounter.CurrentValue = 12;
                window.RunFrame();
                Assert.Equal(FrameColor("GameFrames", 1), PixelAt(window, 0, 0));
            }
            finally
            {
                // The counter is static, so it is put back even when an assertion fails.
                Counter.PlayerAnimCounter.CurrentValue = 0;
            }
        }
    }
}
