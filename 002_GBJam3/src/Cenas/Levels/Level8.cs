/*
 * Builds stage Level8 by passing TipoCenario.Castelo, the map Levels/Level8.tmx, and the values
 * Level8 and LevelChefe to BaseLevel.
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
    public class Level8 : BaseLevel
    {
        public Level8(MainGame game, LevelCena cena) : base(game, cena, TipoCenario.Castelo, "Levels/Level8.tmx", Level.Level8, Level.LevelChefe)
        {
        }
    }
}
