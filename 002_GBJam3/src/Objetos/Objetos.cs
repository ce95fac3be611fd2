using ZenmeVel.Level;
using ZenmeVel;
using ZenmeVel.Sprites.Animacao;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using GBJam3.Util;
using Microsoft.Xna.Framework.Input;
using GBJam3.Cenas;

namespace GBJam3.Objetos
{
    public enum DirecaoTiro
    {
        Esquerda,
        Direita
    }
    public enum TipoObjeto
    {
        Espinho,
        /// <summary>
        /// What BaseLevel hurts the heroine on: spikes are one.
        /// </summary>
        ZonaDeDano = Espinho,
        Vaso,
        Energia,
        Coracao
    }
}
