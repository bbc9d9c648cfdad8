/*
 * Stands in for a Tileset during deserialization. Its constructor reads the TilesetIndex written
 * by Tileset.GetObjectData, and GetRealObject gives the formatter the matching shared static
 * tileset in place of this object.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace Game
{
    /// <summary>
    /// Object serialization helper
    /// </summary>
    [Serializable]
    public class TilesetRef : IObjectReference, ISerializable
    {
        private Tileset m_Tileset;

        private TilesetRef(SerializationInfo info, StreamingContext context)
        {
            int index = info.GetInt32("TilesetIndex");
            // Indexes 0 to 3 select CoolText, FireText, HUDTiles and GameTiles; any other number
            // leaves m_Tileset null.
            if (index == 0)
                m_Tileset = Tileset.CoolText;
            if (index == 1)
                m_Tileset = Tileset.FireText;
            if (index == 2)
                m_Tileset = Tileset.HUDTiles;
            if (index == 3)
                m_Tileset = Tileset.GameTiles;
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            throw new NotImplementedException("Unexpected serialization call");
        }

        public object GetRealObject(StreamingContext context)
        {
            return m_Tileset;
        }
    }
}
