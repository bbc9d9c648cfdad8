using System;

namespace Game
{
    /// <summary>
    /// Contains solidity mapping
    /// </summary>
    [Serializable]
    public class Solidity
    {
        /// <summary>
        /// Mappings are checked in order, and the first one whose category the tile belongs to
        /// decides the shape. A tile in no category gets EmptyTileShape. A null tile throws
        /// NullReferenceException unless the list is empty.
        /// </summary>
        private SolidityMapping[] m_mappings;

        /// <summary>
        /// Has no mappings, so every tile resolves to the empty shape.
        /// </summary>
        private static Solidity m_UndefinedSolidity;
        /// <summary>
        /// Only tiles in the Solid category are solid; every other tile is empty.
        /// </summary>
        private static Solidity m_Standard;

        /// <summary>
        /// Static constructor
        /// </summary>
        static Solidity()
        {
            // Create the UndefinedSolidity
            m_UndefinedSolidity = new Solidity(new SolidityMapping[] { });

            // Create the Standard solidity
            m_Standard = new Solidity(new SolidityMapping[] { 
				new SolidityMapping( TileCategoryName.Solid, SolidTileShape.Value ),
			});
        }

        /// <summary>
        /// Private constructor
        /// </summary>
        /// <param name="mappings"></param>
        private Solidity(SolidityMapping[] mappings)
        {
            // Bind the mappings
            m_mappings = mappings;
        }

        #region Public properties

        /// <summary>
        /// Returns the UndefinedSolidity (for testing purposes)
        /// </summary>
        public static Solidity UndefinedSolidity
        {
            get
            {
                return m_UndefinedSolidity;
            }
        }

        /// <summary>
        /// Returns the Standard solidity
        /// </summary>
        public static Solidity Standard
        {
            get
            {
                return m_Standard;
            }
        }

        #endregion

        /// <summary>
        /// Returns the TileShape given Solidity
        /// </summary>
        /// <returns></returns>
        public TileShape GetCurrentTileShape(TileBase tile)
        {
            // For each shape mapping
            for (int i = 0; i < m_mappings.Length; i++)
            {
                // If the tile is in the category,
                if (tile.IsMember(m_mappings[i].category))
                {
                    // Return the associated shape
                    return m_mappings[i].shape;
                }
            }
            // No shape found, return the empty shape
            return EmptyTileShape.Value;
        }


    }
}
