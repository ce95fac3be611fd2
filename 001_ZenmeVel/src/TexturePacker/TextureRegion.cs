/*
 * Stores one region of a packed texture: its source rectangle, three origin points and a rotated
 * flag. The class only holds these values.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace ZenmeVel.TexturePacker
{
    public class TextureRegion
    {
        public Rectangle Bounds { get; set; }
        public Vector2 OriginTopLeft { get; set; }
        public Vector2 OriginCenter { get; set; }
        public Vector2 OriginBottomRight { get; set; }
        public bool Rotated { get; set; }
    }
}
