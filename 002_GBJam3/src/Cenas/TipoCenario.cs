/*
 * Declares three scenery kinds, Floresta, Castelo and Chefao; none has an explicit value, so they
 * are 0, 1 and 2.
 */
using ZenmeVel.Level;
using ZenmeVel;
using ZenmeVel.Sprites.Animacao;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using GBJam3.Util;
using Microsoft.Xna.Framework.Input;

using GBJam3.Objetos.Inimigos;
using GBJam3.Objetos.Inimigos.Chefao;

namespace GBJam3.Cenas
{
    public enum TipoCenario
    {
        Floresta, Castelo, Chefao
    }
}
