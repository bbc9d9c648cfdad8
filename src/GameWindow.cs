using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Game;

/// <summary>
/// The game window: its Display, the current map and the frame loop
/// </summary>
public class GameWindow : Form
{
    public Display m_Display = new Display();
    public MapBase m_CurrentMap;

    private Dictionary<Type, MapBase> m_Maps = new Dictionary<Type, MapBase>();
    private Timer m_Timer = new Timer();

    [STAThread]
    static void Main()
    {
        Application.Run(new GameWindow());
    }

    public GameWindow()
    {
        Text = "Game";
        ClientSize = m_Display.Size;
        FormBorderStyle = FormBorderStyle.FixedSingle;
        MaximizeBox = false;
        Controls.Add(m_Display);
        KeyPreview = true;
        KeyDown += delegate(object sender, KeyEventArgs e) { m_Display.SetKey(e.KeyCode, true); };
        KeyUp += delegate(object sender, KeyEventArgs e) { m_Display.SetKey(e.KeyCode, false); };
        m_CurrentMap = new TitleScreenMap_Map(m_Display);
        m_Maps[m_CurrentMap.GetType()] = m_CurrentMap;
        m_Timer.Interval = 1000 / 60;
        m_Timer.Tick += delegate { RunFrame(); };
        m_Timer.Start();
    }

    /// <summary>
    /// Runs one frame: the current map's rules, its drawing, then a map switch asked for by them
    /// </summary>
    public void RunFrame()
    {
        m_CurrentMap.ExecuteRules();
        m_CurrentMap.Render();
        Type next = m_Display.m_NextMap;
        if (next == null)
            return;
        m_Display.m_NextMap = null;
        MapBase map;
        if (m_Display.m_bNewMapInstance || !m_Maps.TryGetValue(next, out map))
        {
            map = (MapBase)Activator.CreateInstance(next, m_Display);
            m_Maps[next] = map;
        }
        m_CurrentMap = map;
    }
}
