/*
 * Declares the stage identifiers as an enum: Level1 through Level10, then LevelChefe and Fim,
 * valued 0 to 11 in declaration order.
 */
using ZenmeVel.Level;
using ZenmeVel;
using ZenmeVel.Sprites.Animacao;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using GBJam3.Util;
using Microsoft.Xna.Framework.Input;
using GBJam3.Objetos;

namespace GBJam3.Cenas
{
    public enum Level
    {
        Level1,
        Level2,
        Level3,
        Level4,
        Level5,
        Level6,
        Level7,
        Level8,
        Level9,
        Level10,
        LevelChefe,
        Fim
    }
}
