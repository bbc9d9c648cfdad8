using System;
using System.Drawing;
using System.Security.Permissions;
using OpenTK.Input;

namespace Game
{
	/// <summary>
	/// Map class
	/// </summary>
	[Serializable]
	public class TitleScreenMap_Map : MapBase
	{
		#region Variables

		/// <summary>
		/// 20×15 HUD tiles of 32 pixels, which is 640×480 pixels.
		/// </summary>
		public TitleScreenMap_Map.TitleScreenBGLyr_Lyr m_TitleScreenBGLyr; // TitleScreenBGLyr layer
		/// <summary>
		/// 100×15 HUD tiles, which is 3200×480 pixels, five times the background layer's width.
		/// </summary>
		public TitleScreenMap_Map.TitleScreenDrawLyr_Lyr m_TitleScreenDrawLyr; // TitleScreenDrawLyr layer
		/// <summary>
		/// 58×32 CoolText glyphs of 11×15 pixels, which is 638×480 pixels. This is the only layer
		/// with rules.
		/// </summary>
		public TitleScreenMap_Map.TitleScreenTextLyr_Lyr m_TitleScreenTextLyr; // TitleScreenTextLyr layer

		private short m_ScrollMarginLeft = 32;
		private short m_ScrollMarginTop = 32;
		private short m_ScrollMarginRight = 32;
		private short m_ScrollMarginBottom = 32;

		#endregion

		#region Map class constructor

		/// <summary>
		/// Map class constructor
		/// </summary>
		/// <param name="Disp"> Environment instance </param>
		public TitleScreenMap_Map(Display Disp) : base(Disp)
		{
			// TitleScreenBGLyr layer definition
			// byte tile layer
			m_TitleScreenBGLyr = new TitleScreenBGLyr_Lyr(
				Tileset.HUDTiles,
				this,           // physical parent map
				0, // left buffer
				0, // top buffer
				0, // right buffer
				0, // bottom buffer
				20, // number of columns
				15, // number of rows
				0, // virtual number of columns
				0, // virtual number of rows
				new Point( 0, 0 ),   // position
				new SizeF( 1f, 1f ),  // scroll rate
				"TitleScreenBGLyr"	// name

			);

			// TitleScreenDrawLyr layer definition
			// byte tile layer
			m_TitleScreenDrawLyr = new TitleScreenDrawLyr_Lyr(
				Tileset.HUDTiles,
				this,           // physical parent map
				0, // left buffer
				0, // top buffer
				0, // right buffer
				0, // bottom buffer
				100, // number of columns
				15, // number of rows
				0, // virtual number of columns
				0, // virtual number of rows
				new Point( 0, 0 ),   // position
				new SizeF( 1f, 1f ),  // scroll rate
				"TitleScreenDrawLyr"	// name

			);

			// TitleScreenTextLyr layer definition
			// byte tile layer
			m_TitleScreenTextLyr = new TitleScreenTextLyr_Lyr(
				Tileset.CoolText,
				this,           // physical parent map
				0, // left buffer
				0, // top buffer
				0, // right buffer
				0, // bottom buffer
				58, // number of columns
				32, // number of rows
				0, // virtual number of columns
				0, // virtual number of rows
				new Point( 0, 0 ),   // position
				new SizeF( 1f, 1f ),  // scroll rate
				"TitleScreenTextLyr"	// name

			);

		}

		#endregion

		#region Public properties

		/// <summary>
		/// Returns the left scroll margin
		/// </summary>
		public override short ScrollMarginLeft
		{
			get
			{
				return m_ScrollMarginLeft;
			}
		}

		/// <summary>
		/// Returns the top scroll margin
		/// </summary>
		public override short ScrollMarginTop
		{
			get
			{
				return m_ScrollMarginTop;
			}
		}

		/// <summary>
		/// Returns the right scroll margin
		/// </summary>
		public override short ScrollMarginRight
		{
			get
			{
				return m_ScrollMarginRight;
			}
		}

		/// <summary>
		/// Returns the bottom scroll margin
		/// </summary>
		public override short ScrollMarginBottom
		{
			get
			{
				return m_ScrollMarginBottom;
			}
		}

		#endregion

		#region Public methods

		public TitleScreenMap_Map.TitleScreenBGLyr_Lyr TitleScreenBGLyr { get { return m_TitleScreenBGLyr; } } 
		public TitleScreenMap_Map.TitleScreenDrawLyr_Lyr TitleScreenDrawLyr { get { return m_TitleScreenDrawLyr; } } 
		public TitleScreenMap_Map.TitleScreenTextLyr_Lyr TitleScreenTextLyr { get { return m_TitleScreenTextLyr; } } 
		/// <summary>
		/// Renders the map visually
		/// </summary>
		protected override void Draw()
		{
			// Draw each layer
			m_TitleScreenBGLyr.InjectSprites();
			// Layers draw back to front: background, then the draw layer, then text on top. Each
			// layer's injected sprites are cleared right after it draws, so they don't carry into
			// the next frame.
			m_TitleScreenBGLyr.Draw();
			m_TitleScreenBGLyr.ClearInjections();
			m_TitleScreenDrawLyr.InjectSprites();
			m_TitleScreenDrawLyr.Draw();
			m_TitleScreenDrawLyr.ClearInjections();
			m_TitleScreenTextLyr.InjectSprites();
			m_TitleScreenTextLyr.Draw();
			m_TitleScreenTextLyr.ClearInjections();

            // Called once per frame, after the top layer has drawn.
            m_Display.Flush();
		}

		/// <summary>
		/// Executes the rules of this map
		/// </summary>
		public override void ExecuteRules()
		{
			// Only the text layer has rules; the other two layers run none.
			m_TitleScreenTextLyr.ExecuteRules();
		}

		/// <summary>
		/// Scrolls to a new position
		/// </summary>
		/// <param name="position"> new position. If position.X is specified as int.MinValue, the horizontal position will not be changed. If position.Y is specified as int.MinValue, the vertical position will not be changed. </param>
		public override void Scroll(Point position)
		{
			// If the x property is not exempt,
			if (position.X != int.MinValue)
			{
				// If the x value is too low,
				if (position.X < CurrentView.Width - 3200)
				{
					// Clamp the scroll position
					position.X = CurrentView.Width - 3200;
				};
			};
			// This check also runs for the exempt value, but int.MinValue is never above 0, so it
			// passes through unchanged. Any other X ends at most 0.
			if (position.X > 0)
			{
				position.X = 0;
			}

			// If the y property is not exempt,
			if (position.Y != int.MinValue)
			{
				// If the y value is too low
				if (position.Y < CurrentView.Height - 480)
				{
					// Clamp the scroll position
					position.Y = CurrentView.Height - 480;
				};
			};
			// Same as for X: int.MinValue passes through, and any other Y ends at most 0.
			if (position.Y > 0)
			{
				position.Y = 0;
			}

			// Move each layer.
			m_TitleScreenBGLyr.Move(position);
			// All three layers receive the same position.
			m_TitleScreenDrawLyr.Move(position);
			m_TitleScreenTextLyr.Move(position);
		}
		#endregion

		#region Layers

		/// <summary>
		/// Represents a single layer in the map.
		/// </summary>
		[Serializable]
		public class TitleScreenBGLyr_Lyr : ByteLayer
		{
			public TitleScreenMap_Map m_ParentMap;

			/// <summary>
			/// Layer constructor
			/// </summary>
			/// <param name="Tileset">                      Tileset used to build this Layer </param>
			/// <param name="ParentMap">                    Parent Map </param>
			/// <param name="nLeftBuffer">                  Offscreen columns to the left of the screen </param>
			/// <param name="nTopBuffer">                   Offscreen columns to the top of the screen </param>
			/// <param name="nRightBuffer">                 Offscreen columns to the right of the screen </param>
			/// <param name="nBottomBuffer">                Offscreen columns to the bottom of the screen </param>
			/// <param name="nColumns">                     Columns of data </param>
			/// <param name="nRows">                        Rows of data </param>
			/// <param name="nVirtualColumns">              Number of virtual columns </param>
			/// <param name="nVirtualRows">                 Number of virtual rows </param>
			/// <param name="Position">                     Position of the layer </param>
			/// <param name="ScrollRate">                   Scroll rate (0.0f...1.0f) </param>
			/// <param name="Name">                         Layer name </param>
			public TitleScreenBGLyr_Lyr( Tileset Tileset, TitleScreenMap_Map ParentMap, int nLeftBuffer, int nTopBuffer, int nRightBuffer, int nBottomBuffer, int nColumns, int nRows, int nVirtualColumns, int nVirtualRows, Point Position, SizeF ScrollRate, string Name ) : base( Tileset, ParentMap, nLeftBuffer, nTopBuffer, nRightBuffer, nBottomBuffer, nColumns, nRows, nVirtualColumns, nVirtualRows, Position, ScrollRate, Int32.MaxValue, Int32.MaxValue, Name)
			{
				m_ParentMap = ParentMap;
				// Assign an empty sprite list by default
				m_Sprites = new SpriteCollection( new SpriteBase[] { } );
				// The layer has no sprites. The category object keeps a reference back to this
				// layer.
				m_SpriteCategories = new TitleScreenBGLyr_Lyr.LayerSpriteCategories( this );

                
			}

			/// <summary>
			/// Represents an empty sprite list defintion
			/// </summary>
			[Serializable]
			public class LayerSpriteCategories : LayerSpriteCategoriesBase
			{               
				private TitleScreenBGLyr_Lyr m_layer;

				/// <summary>
				/// Public constructor
				/// </summary>
				/// <param name="layer"></param>
				public LayerSpriteCategories(TitleScreenBGLyr_Lyr layer)
				{
					m_layer = layer;
				}
			}
		}

		/// <summary>
		/// Represents a single layer in the map.
		/// </summary>
		[Serializable]
		public class TitleScreenDrawLyr_Lyr : ByteLayer
		{
			public TitleScreenMap_Map m_ParentMap;

			/// <summary>
			/// Layer constructor
			/// </summary>
			/// <param name="Tileset">                      Tileset used to build this Layer </param>
			/// <param name="ParentMap">                    Parent Map </param>
			/// <param name="nLeftBuffer">                  Offscreen columns to the left of the screen </param>
			/// <param name="nTopBuffer">                   Offscreen columns to the top of the screen </param>
			/// <param name="nRightBuffer">                 Offscreen columns to the right of the screen </param>
			/// <param name="nBottomBuffer">                Offscreen columns to the bottom of the screen </param>
			/// <param name="nColumns">                     Columns of data </param>
			/// <param name="nRows">                        Rows of data </param>
			/// <param name="nVirtualColumns">              Number of virtual columns </param>
			/// <param name="nVirtualRows">                 Number of virtual rows </param>
			/// <param name="Position">                     Position of the layer </param>
			/// <param name="ScrollRate">                   Scroll rate (0.0f...1.0f) </param>
			/// <param name="Name">                         Layer name </param>
			public TitleScreenDrawLyr_Lyr( Tileset Tileset, TitleScreenMap_Map ParentMap, int nLeftBuffer, int nTopBuffer, int nRightBuffer, int nBottomBuffer, int nColumns, int nRows, int nVirtualColumns, int nVirtualRows, Point Position, SizeF ScrollRate, string Name ) : base( Tileset, ParentMap, nLeftBuffer, nTopBuffer, nRightBuffer, nBottomBuffer, nColumns, nRows, nVirtualColumns, nVirtualRows, Position, ScrollRate, Int32.MaxValue, Int32.MaxValue, Name)
			{
				m_ParentMap = ParentMap;
				// Assign an empty sprite list by default
				m_Sprites = new SpriteCollection( new SpriteBase[] { } );
				// The layer has no sprites. The category object keeps a reference back to this
				// layer.
				m_SpriteCategories = new TitleScreenDrawLyr_Lyr.LayerSpriteCategories( this );

                
			}

			/// <summary>
			/// Represents an empty sprite list defintion
			/// </summary>
			[Serializable]
			public class LayerSpriteCategories : LayerSpriteCategoriesBase
			{               
				private TitleScreenDrawLyr_Lyr m_layer;

				/// <summary>
				/// Public constructor
				/// </summary>
				/// <param name="layer"></param>
				public LayerSpriteCategories(TitleScreenDrawLyr_Lyr layer)
				{
					m_layer = layer;
				}
			}
		}

		/// <summary>
		/// Represents a single layer in the map.
		/// </summary>
		[Serializable]
		public class TitleScreenTextLyr_Lyr : ByteLayer
		{
			public TitleScreenMap_Map m_ParentMap;
			public TitleScreenMap_Map.TitleScreenTextLyr_Lyr.TitleScreenMapContinue m_TitleScreenMapContinue;

			/// <summary>
			/// Layer constructor
			/// </summary>
			/// <param name="Tileset">                      Tileset used to build this Layer </param>
			/// <param name="ParentMap">                    Parent Map </param>
			/// <param name="nLeftBuffer">                  Offscreen columns to the left of the screen </param>
			/// <param name="nTopBuffer">                   Offscreen columns to the top of the screen </param>
			/// <param name="nRightBuffer">                 Offscreen columns to the right of the screen </param>
			/// <param name="nBottomBuffer">                Offscreen columns to the bottom of the screen </param>
			/// <param name="nColumns">                     Columns of data </param>
			/// <param name="nRows">                        Rows of data </param>
			/// <param name="nVirtualColumns">              Number of virtual columns </param>
			/// <param name="nVirtualRows">                 Number of virtual rows </param>
			/// <param name="Position">                     Position of the layer </param>
			/// <param name="ScrollRate">                   Scroll rate (0.0f...1.0f) </param>
			/// <param name="Name">                         Layer name </param>
			public TitleScreenTextLyr_Lyr( Tileset Tileset, TitleScreenMap_Map ParentMap, int nLeftBuffer, int nTopBuffer, int nRightBuffer, int nBottomBuffer, int nColumns, int nRows, int nVirtualColumns, int nVirtualRows, Point Position, SizeF ScrollRate, string Name ) : base( Tileset, ParentMap, nLeftBuffer, nTopBuffer, nRightBuffer, nBottomBuffer, nColumns, nRows, nVirtualColumns, nVirtualRows, Position, ScrollRate, Int32.MaxValue, Int32.MaxValue, Name)
			{
				m_ParentMap = ParentMap;
				 // Created with this layer as its parent and run from ExecuteRules below.
				 m_TitleScreenMapContinue = new TitleScreenTextLyr_Lyr.TitleScreenMapContinue(this);
                
				// Assign an empty sprite list by default
				m_Sprites = new SpriteCollection( new SpriteBase[] { } );
				// The layer has no sprites. The category object keeps a reference back to this
				// layer.
				m_SpriteCategories = new TitleScreenTextLyr_Lyr.LayerSpriteCategories( this );

                
			}

			/// <summary>
			/// Executes layer rules
			/// </summary>
			public void ExecuteRules()
			{
				// Execute Layer rules
                m_TitleScreenMapContinue.ExecuteRules();
                // The plan runs first, so a map switch from a space press is requested before this
                // pass's sprites are processed. Sprite processing still runs in the same call.
                ProcessSprites();
            }

			/// <summary>
			/// Represents a single placement for a Title Text plan
			/// </summary>
			[Serializable]
			public class TitleScreenMapContinue : PlanBase
			{
				private TitleScreenTextLyr_Lyr m_ParentLayer;
				/// <summary>
				/// There are no coordinates, so the plan covers no tiles. It exists only for its
				/// space-key rule, which switches to GameMap_Map.
				/// </summary>
				private PlanBase.Coordinate[] m_Coords = new PlanBase.Coordinate[]{ };

				/// <summary>
				/// Constructor
				/// </summary>
				/// <param name="ParentLayer"></param>
				public TitleScreenMapContinue(TitleScreenTextLyr_Lyr ParentLayer)
				{
					m_ParentLayer = ParentLayer;
				}

				/// <summary>
				/// Returns the TitleScreenTextLyr layer
				/// </summary>
				public override LayerBase ParentLayer { get { return m_ParentLayer; }}

				/// <summary>
				/// Returns a list of coordinates for each tile state.
				/// </summary>
				protected override PlanBase.Coordinate[] Coordinates { get { return m_Coords; } }

				/// <summary>
				/// Executes this plan's rules
				/// </summary>
				public override void ExecuteRules()
				{
					// TitleScreenMapContinue Instance Rules
					if( IsKeyPressed(Key.Space))
					{
						// Switch to the GameMap
						SwitchToMap( typeof( GameMap_Map ), true );
					}
				}
			}

			/// <summary>
			/// Represents an empty sprite list defintion
			/// </summary>
			[Serializable]
			public class LayerSpriteCategories : LayerSpriteCategoriesBase
			{               
				private TitleScreenTextLyr_Lyr m_layer;

				/// <summary>
				/// Public constructor
				/// </summary>
				/// <param name="layer"></param>
				public LayerSpriteCategories(TitleScreenTextLyr_Lyr layer)
				{
					m_layer = layer;
				}
			}
		}
		#endregion

	}
}
