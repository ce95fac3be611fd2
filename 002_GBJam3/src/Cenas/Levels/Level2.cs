/*
 * Builds stage Level2 by passing TipoCenario.Floresta, the map Levels/Level2.tmx, and the values
 * Level2 and Level3 to BaseLevel.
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
    public class Level2 : BaseLevel
    {
        public Level2(MainGame game, LevelCena cena) : base(game, cena, TipoCenario.Floresta, "Levels/Level2.tmx", Level.Level2, Level.Level3)
        {
        }
    }
}
