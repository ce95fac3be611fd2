/*
 * Builds stage Level4 by passing TipoCenario.Floresta, the map Levels/Level4.tmx, and the values
 * Level4 and Level5 to BaseLevel.
 */
using ZenmeVel;
using ZenmeVel.TexturePacker;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using GBJam3.Objetos;
using ZenmeVel.Sprites;
using GBJam3.Util;

namespace GBJam3.Cenas.Levels
{
    public class Level4 : BaseLevel
    {
        public Level4(MainGame game, LevelCena cena) : base(game, cena, TipoCenario.Floresta, "Levels/Level4.tmx", Level.Level4, Level.Level5)
        {
        }
    }
}
