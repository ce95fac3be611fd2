/*
 * Builds stage Level6 by passing TipoCenario.Castelo, the map Levels/Level6.tmx, and the values
 * Level6 and Level7 to BaseLevel.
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
    public class Level6 : BaseLevel
    {
        public Level6(MainGame game, LevelCena cena) : base(game, cena, TipoCenario.Castelo, "Levels/Level6.tmx", Level.Level6, Level.Level7)
        {
        }
    }
}
