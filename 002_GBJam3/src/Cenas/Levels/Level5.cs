/*
 * Builds stage Level5 by passing TipoCenario.Castelo, the map Levels/Level5.tmx, and the values
 * Level5 and Level6 to BaseLevel.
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
    public class Level5 : BaseLevel
    {
        public Level5(MainGame game, LevelCena cena) : base(game, cena, TipoCenario.Castelo, "Levels/Level5.tmx", Level.Level5, Level.Level6)
        {
        }
    }
}
