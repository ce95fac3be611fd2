/*
 * Declares two enemy modes, Sentinela and Ataque, valued 0 and 1 in declaration order.
 */
using Microsoft.Xna.Framework;
using ZenmeVel.Sprites.Animacao;
using Microsoft.Xna.Framework.Graphics;
using ZenmeVel;
using ZenmeVel.Level;
using ZenmeVel.Util;
using GBJam3.Util;
using Microsoft.Xna.Framework.Audio;
using GBJam3.Cenas;


namespace GBJam3.Objetos
{
    public enum ModoInimigo { Sentinela, Ataque }
}
