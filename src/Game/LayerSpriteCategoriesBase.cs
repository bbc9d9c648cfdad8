/*
 * Supplies a lazily created, empty collider sprite collection that derived layer sprite-category
 * classes inherit or override through the virtual property.
 */
using System;
using System.Security.Permissions;

namespace Game
{
    /// <summary>
    /// Represents an empty sprite list defintion
    /// </summary>
    [Serializable]
    public class LayerSpriteCategoriesBase
    {
        #region Sprite categories

        private SpriteCollection m_collider;

        /// <summary>
        /// SpriteCategory collider
        /// </summary>
        public virtual SpriteCollection collider
        {
            get
            {
                // The first read creates the empty collection; later reads return that same
                // instance.
                if (m_collider == null)
                    m_collider = new SpriteCollection(new SpriteBase[] { });
                return m_collider;
            }
        }

        #endregion
    }
}
