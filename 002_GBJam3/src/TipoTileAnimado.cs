/*
 * Declares two animated tile kinds, Fogo and Agua, valued 0 and 1.
 */
using GBJam3.Cenas;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using ZenmeVel.Sprites;
using GBJam3.Util;

namespace GBJam3
{
    public enum TipoTileAnimado
    {
        Fogo, Agua
    }
}
