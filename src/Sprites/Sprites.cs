/*
 * Defines two sprite kinds: a player moved by the arrow keys and a sprite that moves by its own
 * velocity. Each class keeps one static state table, built on first construction from the
 * "GameFrames" frameset. The indexer and the solid size properties read that table by the current
 * state. ExecuteRules moves the sprite, animates it, and wraps its position around the play area.
 * The player also tests collision with the layer's first sprite: on contact while that sprite is
 * in state 0, it sets it to state 1 and enables its own leftward movement.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Text;
using System.Runtime.Serialization.Formatters.Binary;
using OpenTK.Input;
using Game;
using Key = OpenTK.Input.Key;

namespace Sprites
{ 
	[Serializable] public class Player : SpriteBase
	{
		public enum State
		{
			normal = 0,

		};
		/// <summary>
		/// Each direction works only while its flag equals exactly 1, since ExecuteRules compares
		/// with 1 and not with nonzero.
		/// </summary>
		public int movedown;
		public int moveleft;
		public int moveright;
		public int moveup;
		/// <summary>
		/// Shared by every Player and filled only by the first constructor call, so Display
		/// arguments passed to later constructors are not used for it.
		/// </summary>
		static SpriteState[] m_SpriteStates;
		public Player(LayerBase layer, double x, double y, double dx, double dy, State state, int frame, bool active, Display disp, Solidity solidity, int color, int movedown, int moveleft, int moveright, int moveup)
			: base(layer, x, y, dx, dy, (int)state, frame, active, solidity, color)
		{
			this.movedown = movedown;
			this.moveleft = moveleft;
			this.moveright = moveright;
			this.moveup = moveup;
			if (m_SpriteStates == null) InitializeStates(disp);
		}
		public Player(LayerBase layer, double x, double y, double dx, double dy, int state, int frame, bool active, Display disp, Solidity solidity, int color, bool dynamic)
			: this(layer, x, y, dx, dy, (Player.State)state, frame, active, disp, solidity, color, 0, 0, 0, 0)
		{
			// Only dynamic players are appended to the layer's sprite list; the other constructor
			// adds nothing.
			if (dynamic) ParentLayer.m_Sprites.Add(this);
		}
		public override SpriteState this[int state]
		{
			get
			{
				return m_SpriteStates[state];
			}
		}
		public override int SolidWidth { get { return m_SpriteStates[state].SolidWidth; } }
		public override int SolidHeight { get { return m_SpriteStates[state].SolidHeight; } }
		public override void ClearParameters()
		{
			movedown = 0;
			moveleft = 0;
			moveright = 0;
			moveup = 0;
		}
		public override void RemoveFromCategories()
		{
		}
		static void InitializeStates(Display disp)
		{
			// Sized for the single State value, indexed by (int)State.
			m_SpriteStates = new SpriteState[1];
			Frameset fs = Frameset.GetFrameset("GameFrames", disp);
			Rectangle solidbox = new Rectangle(0, 0, 32, 32);
			m_SpriteStates[(int)State.normal] = new SpriteState(32, 32, fs, solidbox,
				 new TileFrame[] { new TileFrame(22, 0), new TileFrame(44, 1),  });
		}

		protected override void ExecuteRules()
		{
			if (moveleft == 1 && IsKeyPressed(Key.Left))
				x -= 2.0;
			if (moveright == 1 && IsKeyPressed(Key.Right))
				x += 2.0;
			if (moveup == 1 && IsKeyPressed(Key.Up))
				y -= 2.0;
			if (movedown == 1 && IsKeyPressed(Key.Down))
				y += 2.0;
			Animate(SpriteAnimationType.ByFrame);
			// Wrapping happens after moving, so x = 1 moving left gives -1, which is below 0 and
			// jumps to 608; x = 610 jumps to 0.
			if (x < 0)
				x = 608;
			if (x > 608)
				x = 0;
			if (y < 0)
				y = 448;
			if (y > 448)
				y = 0;
			// The layer's sprite list must hold at least one sprite. Because the target is set to
			// state 1, the state 0 test stops this from firing again.
			if (TestCollisionRect(ParentLayer.m_Sprites[0]) && ParentLayer.m_Sprites[0].state == 0)
			{
				ParentLayer.m_Sprites[0].state = 1;
				moveleft = 1;
			}
		}
	}

	[Serializable] public class Verb : SpriteBase
	{
		public enum State
		{
			normal = 0,
			inactive = 1,

		};
		/// <summary>
		/// Shared by all Verb instances and filled once, like the Player table.
		/// </summary>
		static SpriteState[] m_SpriteStates;
		public Verb(LayerBase layer, double x, double y, double dx, double dy, State state, int frame, bool active, Display disp, Solidity solidity, int color)
			: base(layer, x, y, dx, dy, (int)state, frame, active, solidity, color)
		{
			if (m_SpriteStates == null) InitializeStates(disp);
		}
		public Verb(LayerBase layer, double x, double y, double dx, double dy, int state, int frame, bool active, Display disp, Solidity solidity, int color, bool dynamic)
			: this(layer, x, y, dx, dy, (Verb.State)state, frame, active, disp, solidity, color)
		{
			if (dynamic) ParentLayer.m_Sprites.Add(this);
			// Dynamic verbs also join the collider category, which RemoveFromCategories later
			// undoes.
			if (dynamic) ParentLayer.m_SpriteCategories.collider.Add(this);
		}
		public override SpriteState this[int state]
		{
			get
			{
				return m_SpriteStates[state];
			}
		}
		public override int SolidWidth { get { return m_SpriteStates[state].SolidWidth; } }
		public override int SolidHeight { get { return m_SpriteStates[state].SolidHeight; } }
		public override void ClearParameters()
		{
		}
		public override void RemoveFromCategories()
		{
			ParentLayer.m_SpriteCategories.collider.Remove(this);
		}
		static void InitializeStates(Display disp)
		{
			// One entry per State value; inactive has a single frame.
			m_SpriteStates = new SpriteState[2];
			Frameset fs = Frameset.GetFrameset("GameFrames", disp);
			Rectangle solidbox = new Rectangle(0, 0, 32, 32);
			m_SpriteStates[(int)State.normal] = new SpriteState(32, 32, fs, solidbox,
				 new TileFrame[] { new TileFrame(5, 2), new TileFrame(10, 3), new TileFrame(15, 4), new TileFrame(20, 5),  });
			m_SpriteStates[(int)State.inactive] = new SpriteState(32, 32, fs, solidbox,
				 new TileFrame[] { new TileFrame(1, 8),  });
		}

		protected override void ExecuteRules()
		{
			// Only in the normal state does the sprite move, animate and wrap; an inactive verb
			// stays frozen where it stopped.
			if(IsInState((int)State.normal, 0)){
				MoveByVelocity();
				Animate(SpriteAnimationType.ByFrame);
				if (x < 0)
					x = 608;
				if (x > 608)
					x = 0;
				if (y < 0)
					y = 448;
				if (y > 448)
					y = 0;
			}
		}
	}

}
