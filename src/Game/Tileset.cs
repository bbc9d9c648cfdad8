/*
 * Defines the four fixed tile sets the game uses. Each set is an array of tiles plus a tile width,
 * a tile height and the name of the frameset its images come from. The static constructor builds
 * all four once, and the constructor is private, so no other instances can exist and code can
 * share and compare them by reference. Callers fetch tiles by position through the indexer and
 * resolve the frameset against a Display with GetFrameset. When a tileset is serialized it writes
 * only its index and is replaced by TilesetRef. When the data is read back, TilesetRef maps that
 * index to the same static instance.
 */
using System;
using System.Collections;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace Game
{
    #region Tileset

    /// <summary>
    /// Represents a related collection of tiles originating from a Frameset
    /// </summary>
    [Serializable]
    public class Tileset : ISerializable
    {
        /// <summary>
        /// Tiles in index order. The indexer returns entries straight from this array, so callers
        /// address a tile by its position, not by its constructor argument.
        /// </summary>
        private TileBase[] m_arTiles;
        /// <summary>
        /// Width and height are set at construction and only read afterwards. CoolText and FireText
        /// use 11 by 15, and HUDTiles and GameTiles use 32 by 32.
        /// </summary>
        private short m_nTileWidth;
        private short m_nTileHeight;
        /// <summary>
        /// Frameset name passed to Frameset.GetFrameset each time GetFrameset is called.
        /// </summary>
        private string m_strFrameset;

        /// <summary>
        /// These four fields hold the only Tileset instances. GetObjectData and TilesetRef map them
        /// to indexes 0 to 3 in this order, so both places must change together when a set is added
        /// or reordered.
        /// </summary>
        private static Tileset m_CoolText;
        private static Tileset m_FireText;
        private static Tileset m_HUDTiles;
        private static Tileset m_GameTiles;

        /// <summary>
        /// TileSet implementation
        /// </summary>
        static Tileset()
        {
            // CoolText Character Set

            ArrayList lst = new ArrayList();
            
            // Position 0 holds the shared empty tile. Each following entry sits at the index equal
            // to its SimpleTile argument, except index 32, which holds the empty tile again.
            lst.Add(EmptyTile.Value);
            lst.Add(new SimpleTile(1)); // !
            lst.Add(new SimpleTile(2)); // "
            lst.Add(new SimpleTile(3)); // #
            lst.Add(new SimpleTile(4)); // $
            lst.Add(new SimpleTile(5)); // %
            lst.Add(new SimpleTile(6)); // &
            lst.Add(new SimpleTile(7)); // '
            lst.Add(new SimpleTile(8)); // (
            lst.Add(new SimpleTile(9)); // )
            lst.Add(new SimpleTile(10)); // *
            lst.Add(new SimpleTile(11)); // +
            lst.Add(new SimpleTile(12)); // ,
            lst.Add(new SimpleTile(13)); // -
            lst.Add(new SimpleTile(14)); // .
            lst.Add(new SimpleTile(15)); // /
            lst.Add(new SimpleTile(16)); // 0
            lst.Add(new SimpleTile(17)); // 1
            lst.Add(new SimpleTile(18)); // 2
            lst.Add(new SimpleTile(19)); // 3
            lst.Add(new SimpleTile(20)); // 4
            lst.Add(new SimpleTile(21)); // 5
            lst.Add(new SimpleTile(22)); // 6
            lst.Add(new SimpleTile(23)); // 7
            lst.Add(new SimpleTile(24)); // 8
            lst.Add(new SimpleTile(25)); // 9
            lst.Add(new SimpleTile(26)); // :
            lst.Add(new SimpleTile(27)); // ;
            lst.Add(new SimpleTile(28)); // <
            lst.Add(new SimpleTile(29)); // =
            lst.Add(new SimpleTile(30)); // >
            lst.Add(new SimpleTile(31)); // ?
            lst.Add(EmptyTile.Value); // @
            lst.Add(new SimpleTile(33)); // A
            lst.Add(new SimpleTile(34)); // B
            lst.Add(new SimpleTile(35)); // C
            lst.Add(new SimpleTile(36)); // D
            lst.Add(new SimpleTile(37)); // E
            lst.Add(new SimpleTile(38)); // F
            lst.Add(new SimpleTile(39)); // G
            lst.Add(new SimpleTile(40)); // H
            lst.Add(new SimpleTile(41)); // I
            lst.Add(new SimpleTile(42)); // J
            lst.Add(new SimpleTile(43)); // K
            lst.Add(new SimpleTile(44)); // L
            lst.Add(new SimpleTile(45)); // M
            lst.Add(new SimpleTile(46)); // N
            lst.Add(new SimpleTile(47)); // O
            lst.Add(new SimpleTile(48)); // P
            lst.Add(new SimpleTile(49)); // Q
            lst.Add(new SimpleTile(50)); // R
            lst.Add(new SimpleTile(51)); // S
            lst.Add(new SimpleTile(52)); // T
            lst.Add(new SimpleTile(53)); // U
            lst.Add(new SimpleTile(54)); // V
            lst.Add(new SimpleTile(55)); // W
            lst.Add(new SimpleTile(56)); // X
            lst.Add(new SimpleTile(57)); // Y
            lst.Add(new SimpleTile(58)); // Z
            lst.Add(new SimpleTile(59)); // [
            lst.Add(new SimpleTile(60)); // \
            lst.Add(new SimpleTile(61)); // ]
            lst.Add(new SimpleTile(62)); // ^
            lst.Add(new SimpleTile(63)); // _
            lst.Add(new SimpleTile(64)); // `
            lst.Add(new SimpleTile(65)); // a
            lst.Add(new SimpleTile(66)); // b
            lst.Add(new SimpleTile(67)); // c
            lst.Add(new SimpleTile(68)); // d
            lst.Add(new SimpleTile(69)); // e
            lst.Add(new SimpleTile(70)); // f
            lst.Add(new SimpleTile(71)); // g
            lst.Add(new SimpleTile(72)); // h
            lst.Add(new SimpleTile(73)); // i
            lst.Add(new SimpleTile(74)); // j
            lst.Add(new SimpleTile(75)); // k
            lst.Add(new SimpleTile(76)); // l
            lst.Add(new SimpleTile(77)); // m
            lst.Add(new SimpleTile(78)); // n
            lst.Add(new SimpleTile(79)); // o
            lst.Add(new SimpleTile(80)); // p
            lst.Add(new SimpleTile(81)); // q
            lst.Add(new SimpleTile(82)); // r
            lst.Add(new SimpleTile(83)); // s
            lst.Add(new SimpleTile(84)); // t
            lst.Add(new SimpleTile(85)); // u
            lst.Add(new SimpleTile(86)); // v
            lst.Add(new SimpleTile(87)); // w
            lst.Add(new SimpleTile(88)); // x
            lst.Add(new SimpleTile(89)); // y
            lst.Add(new SimpleTile(90)); // z
            lst.Add(new SimpleTile(91)); // {
            lst.Add(new SimpleTile(92)); // |
            lst.Add(new SimpleTile(93)); // }
            lst.Add(new SimpleTile(94)); // ~
            // From here on the entries carry no character comment but keep the same pattern up to
            // SimpleTile(128). That gives 129 tiles, at indexes 0 to 128.
            lst.Add(new SimpleTile(95));
            lst.Add(new SimpleTile(96));
            lst.Add(new SimpleTile(97));
            lst.Add(new SimpleTile(98));
            lst.Add(new SimpleTile(99));
            lst.Add(new SimpleTile(100));
            lst.Add(new SimpleTile(101));
            lst.Add(new SimpleTile(102));
            lst.Add(new SimpleTile(103));
            lst.Add(new SimpleTile(104));
            lst.Add(new SimpleTile(105));
            lst.Add(new SimpleTile(106));
            lst.Add(new SimpleTile(107));
            lst.Add(new SimpleTile(108));
            lst.Add(new SimpleTile(109));
            lst.Add(new SimpleTile(110));
            lst.Add(new SimpleTile(111));
            lst.Add(new SimpleTile(112));
            lst.Add(new SimpleTile(113));
            lst.Add(new SimpleTile(114));
            lst.Add(new SimpleTile(115));
            lst.Add(new SimpleTile(116));
            lst.Add(new SimpleTile(117));
            lst.Add(new SimpleTile(118));
            lst.Add(new SimpleTile(119));
            lst.Add(new SimpleTile(120));
            lst.Add(new SimpleTile(121));
            lst.Add(new SimpleTile(122));
            lst.Add(new SimpleTile(123));
            lst.Add(new SimpleTile(124));
            lst.Add(new SimpleTile(125));
            lst.Add(new SimpleTile(126));
            lst.Add(new SimpleTile(127));
            lst.Add(new SimpleTile(128));
            // ToArray(typeof(TileBase)) copies the list into a new typed array, but its declared
            // return type is Array, so the cast is needed to pass it as TileBase[]. Width and
            // height are passed as 11 and 15.
            m_CoolText = new Tileset((TileBase[])lst.ToArray(typeof(TileBase)), 11, 15, "CoolFontFrames");

     	    // FireText Character Set

            lst = new ArrayList();
            
            // Built entry for entry like CoolText: the same 129 positions, with the empty tile at
            // 0 and 32. Only the frameset name differs.
            lst.Add(EmptyTile.Value);
            lst.Add(new SimpleTile(1)); // !
            lst.Add(new SimpleTile(2)); // "
            lst.Add(new SimpleTile(3)); // #
            lst.Add(new SimpleTile(4)); // $
            lst.Add(new SimpleTile(5)); // %
            lst.Add(new SimpleTile(6)); // &
            lst.Add(new SimpleTile(7)); // '
            lst.Add(new SimpleTile(8)); // (
            lst.Add(new SimpleTile(9)); // )
            lst.Add(new SimpleTile(10)); // *
            lst.Add(new SimpleTile(11)); // +
            lst.Add(new SimpleTile(12)); // ,
            lst.Add(new SimpleTile(13)); // -
            lst.Add(new SimpleTile(14)); // .
            lst.Add(new SimpleTile(15)); // /
            lst.Add(new SimpleTile(16)); // 0
            lst.Add(new SimpleTile(17)); // 1
            lst.Add(new SimpleTile(18)); // 2
            lst.Add(new SimpleTile(19)); // 3
            lst.Add(new SimpleTile(20)); // 4
            lst.Add(new SimpleTile(21)); // 5
            lst.Add(new SimpleTile(22)); // 6
            lst.Add(new SimpleTile(23)); // 7
            lst.Add(new SimpleTile(24)); // 8
            lst.Add(new SimpleTile(25)); // 9
            lst.Add(new SimpleTile(26)); // :
            lst.Add(new SimpleTile(27)); // ;
            lst.Add(new SimpleTile(28)); // <
            lst.Add(new SimpleTile(29)); // =
            lst.Add(new SimpleTile(30)); // >
            lst.Add(new SimpleTile(31)); // ?
            lst.Add(EmptyTile.Value); // @
            lst.Add(new SimpleTile(33)); // A
            lst.Add(new SimpleTile(34)); // B
            lst.Add(new SimpleTile(35)); // C
            lst.Add(new SimpleTile(36)); // D
            lst.Add(new SimpleTile(37)); // E
            lst.Add(new SimpleTile(38)); // F
            lst.Add(new SimpleTile(39)); // G
            lst.Add(new SimpleTile(40)); // H
            lst.Add(new SimpleTile(41)); // I
            lst.Add(new SimpleTile(42)); // J
            lst.Add(new SimpleTile(43)); // K
            lst.Add(new SimpleTile(44)); // L
            lst.Add(new SimpleTile(45)); // M
            lst.Add(new SimpleTile(46)); // N
            lst.Add(new SimpleTile(47)); // O
            lst.Add(new SimpleTile(48)); // P
            lst.Add(new SimpleTile(49)); // Q
            lst.Add(new SimpleTile(50)); // R
            lst.Add(new SimpleTile(51)); // S
            lst.Add(new SimpleTile(52)); // T
            lst.Add(new SimpleTile(53)); // U
            lst.Add(new SimpleTile(54)); // V
            lst.Add(new SimpleTile(55)); // W
            lst.Add(new SimpleTile(56)); // X
            lst.Add(new SimpleTile(57)); // Y
            lst.Add(new SimpleTile(58)); // Z
            lst.Add(new SimpleTile(59)); // [
            lst.Add(new SimpleTile(60)); // \
            lst.Add(new SimpleTile(61)); // ]
            lst.Add(new SimpleTile(62)); // ^
            lst.Add(new SimpleTile(63)); // _
            lst.Add(new SimpleTile(64)); // `
            lst.Add(new SimpleTile(65)); // a
            lst.Add(new SimpleTile(66)); // b
            lst.Add(new SimpleTile(67)); // c
            lst.Add(new SimpleTile(68)); // d
            lst.Add(new SimpleTile(69)); // e
            lst.Add(new SimpleTile(70)); // f
            lst.Add(new SimpleTile(71)); // g
            lst.Add(new SimpleTile(72)); // h
            lst.Add(new SimpleTile(73)); // i
            lst.Add(new SimpleTile(74)); // j
            lst.Add(new SimpleTile(75)); // k
            lst.Add(new SimpleTile(76)); // l
            lst.Add(new SimpleTile(77)); // m
            lst.Add(new SimpleTile(78)); // n
            lst.Add(new SimpleTile(79)); // o
            lst.Add(new SimpleTile(80)); // p
            lst.Add(new SimpleTile(81)); // q
            lst.Add(new SimpleTile(82)); // r
            lst.Add(new SimpleTile(83)); // s
            lst.Add(new SimpleTile(84)); // t
            lst.Add(new SimpleTile(85)); // u
            lst.Add(new SimpleTile(86)); // v
            lst.Add(new SimpleTile(87)); // w
            lst.Add(new SimpleTile(88)); // x
            lst.Add(new SimpleTile(89)); // y
            lst.Add(new SimpleTile(90)); // z
            lst.Add(new SimpleTile(91)); // {
            lst.Add(new SimpleTile(92)); // |
            lst.Add(new SimpleTile(93)); // }
            lst.Add(new SimpleTile(94)); // ~
            lst.Add(new SimpleTile(95));
            lst.Add(new SimpleTile(96));
            lst.Add(new SimpleTile(97));
            lst.Add(new SimpleTile(98));
            lst.Add(new SimpleTile(99));
            lst.Add(new SimpleTile(100));
            lst.Add(new SimpleTile(101));
            lst.Add(new SimpleTile(102));
            lst.Add(new SimpleTile(103));
            lst.Add(new SimpleTile(104));
            lst.Add(new SimpleTile(105));
            lst.Add(new SimpleTile(106));
            lst.Add(new SimpleTile(107));
            lst.Add(new SimpleTile(108));
            lst.Add(new SimpleTile(109));
            lst.Add(new SimpleTile(110));
            lst.Add(new SimpleTile(111));
            lst.Add(new SimpleTile(112));
            lst.Add(new SimpleTile(113));
            lst.Add(new SimpleTile(114));
            lst.Add(new SimpleTile(115));
            lst.Add(new SimpleTile(116));
            lst.Add(new SimpleTile(117));
            lst.Add(new SimpleTile(118));
            lst.Add(new SimpleTile(119));
            lst.Add(new SimpleTile(120));
            lst.Add(new SimpleTile(121));
            lst.Add(new SimpleTile(122));
            lst.Add(new SimpleTile(123));
            lst.Add(new SimpleTile(124));
            lst.Add(new SimpleTile(125));
            lst.Add(new SimpleTile(126));
            lst.Add(new SimpleTile(127));
            lst.Add(new SimpleTile(128));
            // Same 11 by 15 tile size as CoolText, with images taken from a different frameset
            // name.
            m_FireText = new Tileset((TileBase[])lst.ToArray(typeof(TileBase)), 11, 15, "FireFontFrames");

     	    // HUDTiles Character Set

            lst = new ArrayList();
            
            // Eight simple tiles, each at the index equal to its argument, 0 to 7. Unlike the text
            // sets, there is no empty tile at position 0.
            lst.Add(new SimpleTile(0));
            lst.Add(new SimpleTile(1));
            lst.Add(new SimpleTile(2));
            lst.Add(new SimpleTile(3));
            lst.Add(new SimpleTile(4));
            lst.Add(new SimpleTile(5));
            lst.Add(new SimpleTile(6));
            lst.Add(new SimpleTile(7));
            // HUD tiles are 32 by 32, so any change here moves every HUD position measured in
            // tiles.
            m_HUDTiles = new Tileset((TileBase[])lst.ToArray(typeof(TileBase)), 32, 32, "HUDFrames");

     	    // GameTiles Character Set

            lst = new ArrayList();
            
            // Positions 0 to 2 are animated tiles, each built from one Counter followed by its
            // TileFrame list.
            lst.Add(new AnimTile(Counter.PlayerAnimCounter, new TileFrame(12,0), new TileFrame(24,1)));
            lst.Add(new AnimTile(Counter.VerbAnimCounter, new TileFrame(1,2), new TileFrame(2,3), new TileFrame(3,4), new TileFrame(4,5)));
            lst.Add(new AnimTile(Counter.ObstacleAnimCounter, new TileFrame(5,6), new TileFrame(10,7)));
            // Position 3 is the same shared empty tile used by the text sets.
            lst.Add(EmptyTile.Value);
            // Positions 4 to 8 are simple tiles whose arguments do not all equal their positions.
            // For example, index 4 holds SimpleTile(8) while index 5 holds SimpleTile(5), so
            // lookups must go by position.
            lst.Add(new SimpleTile(8));
            lst.Add(new SimpleTile(5));
            lst.Add(new SimpleTile(6));
            lst.Add(new SimpleTile(7));
            lst.Add(new SimpleTile(8));
            // GameTiles ends with 9 entries, so valid indexes are 0 to 8.
            m_GameTiles = new Tileset((TileBase[])lst.ToArray(typeof(TileBase)), 32, 32, "GameFrames");

        }

        /// <summary>
        /// Private constructor
        /// </summary>
        /// <param name="tiles"></param>
        /// <param name="nTileWidth"></param>
        /// <param name="nTileHeight"></param>
        /// <param name="strFrameset"></param>
        private Tileset(TileBase[] tiles, short nTileWidth, short nTileHeight, string strFrameset)
        {
            // Stores the array itself. The indexer and TileCount read it directly, and nothing in
            // this class replaces it later.
            m_arTiles = tiles;
            m_nTileWidth = nTileWidth;
            m_nTileHeight = nTileHeight;
            m_strFrameset = strFrameset;
        }

        #region Public Properties

        /// <summary>
        /// Tileset CoolText
        /// </summary>
        public static Tileset CoolText
        {
            // The static constructor runs before any static member is first read, so this field is
            // already assigned here. The same holds for the other three accessors.
            get
            {
                return m_CoolText;
            }
        }
        /// <summary>
        /// Tileset FireText
        /// </summary>
        public static Tileset FireText
        {
            get
            {
                return m_FireText;
            }
        }
        /// <summary>
        /// Tileset HUDTiles
        /// </summary>
        public static Tileset HUDTiles
        {
            get
            {
                return m_HUDTiles;
            }
        }
        /// <summary>
        /// Tileset GameTiles
        /// </summary>
        public static Tileset GameTiles
        {
            get
            {
                return m_GameTiles;
            }
        }

        /// <summary>
        /// Returns a tile at a given frame.
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public TileBase this[int index]
        {
            // Valid indexes run from 0 to TileCount - 1, and anything outside that range throws
            // IndexOutOfRangeException from the array access. Example: CoolText[33] returns the
            // SimpleTile(33) entry, commented A, while CoolText[32] returns the empty tile.
            get
            {
                return m_arTiles[index];
            }
        }

        /// <summary>
        /// Returns the width of the tile
        /// </summary>
        public short TileWidth
        {
            get
            {
                return m_nTileWidth;
            }
        }

        /// <summary>
        /// Returns the height of the tile
        /// </summary>
        public short TileHeight
        {
            get
            {
                return m_nTileHeight;
            }
        }

        /// <summary>
        /// Returns the count of tiles
        /// </summary>
        public int TileCount
        {
            // Length of the tile array: 129 for CoolText and FireText, 8 for HUDTiles and 9 for
            // GameTiles.
            get
            {
                return m_arTiles.Length;
            }
        }

        #endregion

        #region Object serialization

        /// <summary>
        /// Object serialization
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // SetType makes the formatter create a TilesetRef instead of a Tileset on
            // deserialization. That TilesetRef then hands back the matching static instance, so
            // loading produces no second copy of a tileset.
            info.SetType(typeof(TilesetRef));
            // Reference comparisons against the four static instances decide which index is
            // written. Because the private constructor is only called for these four, at most one
            // of the checks matches.
            if (this == CoolText)
                info.AddValue("TilesetIndex", 0);
            if (this == FireText)
                info.AddValue("TilesetIndex", 1);
            if (this == HUDTiles)
                info.AddValue("TilesetIndex", 2);
            if (this == GameTiles)
                info.AddValue("TilesetIndex", 3);
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Returns the Frameset that tiles are copied from.
        /// </summary>
        /// <returns></returns>
        public Frameset GetFrameset(Display disp)
        {
            // Every call looks the name up through Frameset.GetFrameset with the given Display.
            // This class keeps no reference to the resulting frameset.
            return Frameset.GetFrameset(m_strFrameset, disp);
        }

        #endregion

    }
    #endregion
}
