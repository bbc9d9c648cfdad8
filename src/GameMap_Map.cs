/*
 * Defines one game map built from three byte layers: a background and a sprite layer on the
 * GameTiles tileset, and a text layer on the FireText tileset, all placed at the origin with a
 * scroll rate of 1. Each frame, Draw renders the layers from background to text, wrapping each
 * layer's draw in sprite injection and clearing, then flushes the display. ExecuteRules only
 * touches the sprite layer, whose plan configures the player and verb sprites once, guarded by map
 * flag 0. Scroll clamps one offset and moves all three layers by it together.
 */
using System;
using System.Drawing;
using Game;

using Sprites;

[Serializable]
public class GameMap_Map : MapBase
{
	public GameBGLyr_Lyr m_GameBGLyr;
	public GameSpriteLyr_Lyr m_GameSpriteLyr;
	public GameTextLyr_Lyr m_GameTextLyr;

	/// <summary>
	/// All four margins start at 32, are exposed to MapBase only through the overrides below, and
	/// are never changed in this class.
	/// </summary>
	private short m_ScrollMarginLeft	= 32;
	private short m_ScrollMarginTop		= 32;
	private short m_ScrollMarginRight	= 32;
	private short m_ScrollMarginBottom	= 32;

	public GameMap_Map(Display Disp)
		: base(Disp)
	{
			m_GameBGLyr = new GameBGLyr_Lyr(Tileset.GameTiles,this,0,0,0,0,20,15,0,0, new System.Drawing.Point(0,0), new System.Drawing.SizeF(1.000000f,1.000000f), "GameBGLyr");
			m_GameSpriteLyr = new GameSpriteLyr_Lyr(Tileset.GameTiles,this,0,0,0,0,20,15,0,0, new System.Drawing.Point(0,0), new System.Drawing.SizeF(1.000000f,1.000000f), "GameSpriteLyr");
			// The text layer uses a 58 by 32 grid, while the other two layers use 20 by 15.
			m_GameTextLyr = new GameTextLyr_Lyr(Tileset.FireText,this,0,0,0,0,58,32,0,0, new System.Drawing.Point(0,0), new System.Drawing.SizeF(1.000000f,1.000000f), "GameTextLyr");
	}

	public override short ScrollMarginLeft { get { return m_ScrollMarginLeft; } }

	public override short ScrollMarginTop { get { return m_ScrollMarginTop; } }

	public override short ScrollMarginRight { get { return m_ScrollMarginRight; } }

	public override short ScrollMarginBottom { get { return m_ScrollMarginBottom; } }

	public GameBGLyr_Lyr GameBGLyr { get { return m_GameBGLyr; } }

	public GameSpriteLyr_Lyr GameSpriteLyr { get { return m_GameSpriteLyr; } }

	public GameTextLyr_Lyr GameTextLyr { get { return m_GameTextLyr; } }

	protected override void Draw()
	{
		// Every layer follows the same inject, draw, clear sequence, so injected sprites never
		// carry over to the next layer or frame; Flush runs once, after all three layers have
		// drawn.
		m_GameBGLyr.InjectSprites();
		m_GameBGLyr.Draw();
		m_GameBGLyr.ClearInjections();
		m_GameSpriteLyr.InjectSprites();
		m_GameSpriteLyr.Draw();
		m_GameSpriteLyr.ClearInjections();
		m_GameTextLyr.InjectSprites();
		m_GameTextLyr.Draw();
		m_GameTextLyr.ClearInjections();
		m_Display.Flush();
	}

	public override void ExecuteRules()
	{
		m_GameSpriteLyr.ExecuteRules();
	}

	/// <summary>
	/// Each axis is first raised to at least the view size minus 640 (or 480), then capped at 0, so
	/// the cap wins if the two bounds conflict. For example, with CurrentView.Width of 320 the
	/// floor is -320: an X of -500 becomes -320 and an X of 10 becomes 0. An int.MinValue
	/// coordinate skips the floor and, being below 0, passes through unchanged.
	/// </summary>
	public override void Scroll(System.Drawing.Point position)
	{
		if ((position.X != int.MinValue) && (position.X < CurrentView.Width - 640))
			position.X = CurrentView.Width - 640;
		if (position.X > 0)
			position.X = 0;
		if ((position.Y != int.MinValue) && (position.Y < CurrentView.Height - 480))
			position.Y = CurrentView.Height - 480;
		if (position.Y > 0)
			position.Y = 0;
		m_GameBGLyr.Move(position);
		m_GameSpriteLyr.Move(position);
		m_GameTextLyr.Move(position);
	}

	/// <summary>
	/// Holds no sprites, and passes Int32.MaxValue to the base where the sprite layer passes 0.
	/// </summary>
	[Serializable]	public class GameBGLyr_Lyr : ByteLayer
	{
		public GameMap_Map m_ParentMap;

		public GameBGLyr_Lyr( Tileset Tileset, GameMap_Map ParentMap, int nLeftBuffer,int nTopBuffer,int nRightBuffer,int nBottomBuffer,int nColumns,int nRows,int nVirtualColumns,int nVirtualRows, Point Position, SizeF ScrollRate, String Name )
			: base( Tileset, ParentMap, nLeftBuffer, nTopBuffer, nRightBuffer, nBottomBuffer, nColumns, nRows, nVirtualColumns, nVirtualRows, Position, ScrollRate, Int32.MaxValue, Int32.MaxValue, Name )
		{
			m_ParentMap = ParentMap;
			// An empty collection still gets assigned, so code iterating m_Sprites sees no items
			// rather than null.
			m_Sprites = new SpriteCollection(new SpriteBase[]{});
			m_SpriteCategories = new LayerSpriteCategories(this);
		}

		[Serializable]	public class LayerSpriteCategories : LayerSpriteCategoriesBase
		{
			GameBGLyr_Lyr m_layer;


			public LayerSpriteCategories(GameBGLyr_Lyr layer)
		{
			m_layer = layer;
		}
		}
	}

	[Serializable]	public class GameSpriteLyr_Lyr : ByteLayer
	{
		public GameMap_Map m_ParentMap;
		public initPlan m_initPlan;

		private Sprites.Verb m_Verb_1;
		private Sprites.Player m_Player_1;

		public GameSpriteLyr_Lyr( Tileset Tileset, GameMap_Map ParentMap, int nLeftBuffer,int nTopBuffer,int nRightBuffer,int nBottomBuffer,int nColumns,int nRows,int nVirtualColumns,int nVirtualRows, Point Position, SizeF ScrollRate, String Name )
			: base( Tileset, ParentMap, nLeftBuffer, nTopBuffer, nRightBuffer, nBottomBuffer, nColumns, nRows, nVirtualColumns, nVirtualRows, Position, ScrollRate, 0, 0, Name )
		{
			m_ParentMap = ParentMap;
			m_initPlan = new initPlan(this);
			// The verb starts at (192, 430) and the player at (304, 204); both are created on this
			// layer with the map's display.
			m_Verb_1 = new Sprites.Verb( this, 192.000000, 430.000000, 0.000000, 0.000000 , Sprites.Verb.State.normal, 0, true, ParentMap.m_Display, Solidity.UndefinedSolidity, -1 );
			m_Player_1 = new Sprites.Player( this, 304.000000, 204.000000, 0.000000, 0.000000 , Sprites.Player.State.normal, 0, true, ParentMap.m_Display, Solidity.UndefinedSolidity, -1, 0, 0, 0, 0 );
			m_Sprites = new SpriteCollection(new SpriteBase[]{m_Verb_1,m_Player_1});
			// This must come after the sprites are created, because the categories constructor
			// reads m_Verb_1 to build its collider set.
			m_SpriteCategories = new LayerSpriteCategories(this);
		}

		public void ExecuteRules()
		{
			// The plan runs before ProcessSprites, so its first-call changes take effect in that
			// same pass.
			m_initPlan.ExecuteRules();
			ProcessSprites();
		}

		[Serializable]	public class initPlan : PlanBase
		{
			private GameSpriteLyr_Lyr m_ParentLayer;

			public initPlan(GameSpriteLyr_Lyr ParentLayer)
			{
				m_ParentLayer = ParentLayer;
			}

			public override LayerBase ParentLayer { get { return m_ParentLayer; } }

			/// <summary>
			/// Empty, so this plan declares no coordinates.
			/// </summary>
			private Coordinate[] m_Coords = new Coordinate[]{
			};

			protected override Coordinate[] Coordinates { get { return m_Coords; } }

			public override void ExecuteRules()
			{
				// Map flag 0 makes this block run only on the first call; once the flag is set,
				// later calls do nothing.
				if (! IsMapFlagOn( 0 ) )
				{
					m_ParentLayer.m_Player_1.moveleft	= 0;
					m_ParentLayer.m_Player_1.moveright	= 1;
					m_ParentLayer.m_Player_1.moveup	= 1;
					m_ParentLayer.m_Player_1.movedown	= 1;

					// Adds 2 to the verb's x velocity, and only on the first call.
					m_ParentLayer.m_Verb_1.AlterXVelocity(2);

					SetMapFlag( 0, true );
				}

			}
		}

		[Serializable]	public class LayerSpriteCategories : LayerSpriteCategoriesBase
		{
			GameSpriteLyr_Lyr m_layer;
			/// <summary>
			/// The collider category holds only the verb sprite; the player is not part of it.
			/// </summary>
			SpriteCollection m_collider;

			public LayerSpriteCategories(GameSpriteLyr_Lyr layer)
			{
				m_layer = layer;
				m_collider = new SpriteCollection(new SpriteBase[]{layer.m_Verb_1});}


			public override SpriteCollection collider { get { return m_collider; } }
		}
	}

	[Serializable]	public class GameTextLyr_Lyr : ByteLayer
	{
		public GameMap_Map m_ParentMap;

		public GameTextLyr_Lyr( Tileset Tileset, GameMap_Map ParentMap, int nLeftBuffer,int nTopBuffer,int nRightBuffer,int nBottomBuffer,int nColumns,int nRows,int nVirtualColumns,int nVirtualRows, Point Position, SizeF ScrollRate, String Name )
			: base( Tileset, ParentMap, nLeftBuffer, nTopBuffer, nRightBuffer, nBottomBuffer, nColumns, nRows, nVirtualColumns, nVirtualRows, Position, ScrollRate, Int32.MaxValue, Int32.MaxValue, Name )
		{
			m_ParentMap = ParentMap;
			m_Sprites = new SpriteCollection(new SpriteBase[]{});
			m_SpriteCategories = new LayerSpriteCategories(this);
		}

		/// <summary>
		/// Keeps a reference to its layer but overrides no category, matching the background
		/// layer's categories.
		/// </summary>
		[Serializable]	public class LayerSpriteCategories : LayerSpriteCategoriesBase
		{
			GameTextLyr_Lyr m_layer;


			public LayerSpriteCategories(GameTextLyr_Lyr layer)
		{
			m_layer = layer;
		}
		}
	}
}
