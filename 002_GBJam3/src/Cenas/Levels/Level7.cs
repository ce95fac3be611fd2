/*
 * Builds stage Level7 by passing TipoCenario.Castelo, the map Levels/Level7.tmx, and the values
 * Level7 and Level8 to BaseLevel.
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
    public class Level7 : BaseLevel
    {
        public Level7(MainGame game, LevelCena cena) : base(game, cena, TipoCenario.Castelo, "Levels/Level7.tmx", Level.Level7, Level.Level8)
        {
        }
    }
}
