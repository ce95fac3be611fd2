/*
 * Tells who fired a shot; Donzie counts a shot against itself when tipo is Jogador or the shot was
 * rebounded.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using ZenmeVel;
using ZenmeVel.Level;
using ZenmeVel.Sprites.Animacao;
using ZenmeVel.Util;
using GBJam3.Util;
using GBJam3.Cenas;


namespace GBJam3.Objetos
{
    public enum TipoTiro { Jogador, Inimigo }
}
