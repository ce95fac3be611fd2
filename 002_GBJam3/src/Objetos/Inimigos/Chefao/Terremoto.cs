/*
 * Especial is the base for the boss's special objects: sprites with their own animation manager, a
 * destruir flag that the object sets on itself, and a hit box. The hit box is either a fixed
 * rectangle set by the subclass or one derived from the current frame size. Terremoto moves
 * horizontally by deslocamentoX per second of game time and loops its animation. It moves its
 * fixed 35x20 hit box with a 10,5 offset from the sprite, and flags itself for destruction once
 * its x leaves the range -100 to 300.
 */
using System;
using ZenmeVel;
using ZenmeVel.Sprites;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using GBJam3.Util;
using ZenmeVel.Sprites.Animacao;

namespace GBJam3.Objetos.Inimigos.Chefao
{
    public abstract class Especial : Sprite
    {
        public bool destruir;
        public bool atingiu;
        protected Rectangle? _corpo;
        /// <summary>
        /// Without _corpo, the box is inset from the frame. For a 51x25 frame it gives x+17, y+5,
        /// width 51-34=17 and height (int)(25/1.25)+2=22.
        /// </summary>
        public Rectangle Corpo
        {
            get
            {
                if (_corpo != null)
                {
                    return _corpo.Value;
                }
                else
                {
                    return new Rectangle(
                    (int)Posicao.X + (int)(Animacoes.animacoes[Animacoes.animacaoAtual].DimensaoFrame.X / 3), //X
                    (int)Posicao.Y + (int)(Animacoes.animacoes[Animacoes.animacaoAtual].DimensaoFrame.Y / 5), //Y
                    (int)Animacoes.animacoes[Animacoes.animacaoAtual].DimensaoFrame.X - (int)(Animacoes.animacoes[Animacoes.animacaoAtual].DimensaoFrame.X / 1.5), //Largura
                    (int)(Animacoes.animacoes[Animacoes.animacaoAtual].DimensaoFrame.Y / 1.25)+2); //Altura
                }
            }
        }
        public Especial(Camera camera)
        {
            this.camera = camera;
            destruir = false;
            Animacoes = new GerenciadorDeAnimacao(camera);
        }
        public abstract void InicializarAnimacoes();
        public abstract void Update(GameTime gameTime);
        /// <summary>
        /// Position is floored to whole pixels before drawing, which keeps sprites on the pixel
        /// grid.
        /// </summary>
        public virtual void Draw(GameTime gameTime)
        {
            Vector2 posicao = new Vector2();
            posicao.X = (int)Math.Floor(Posicao.X);
            posicao.Y = (int)Math.Floor(Posicao.Y);
            Animacoes.Draw(posicao, Orientacao);

            if (Constantes.DebugAtivo)
            {
                Debug.RenderRectangle(camera, Corpo);
            }
        }




    }
    class Terremoto : Especial
    {
        public float deslocamentoX;
        public Terremoto(Camera camera, Vector2 posicao, float deslocamentoX, SpriteEffects orientacao) : base(camera)
        {
            Posicao = posicao;

            this.deslocamentoX = deslocamentoX;

            Orientacao = orientacao;

            // Fixed size 35x20. Its first position has no offset, and the first Update moves it to
            // sprite position plus 10,5.
            _corpo = new Rectangle((int)Posicao.X, (int)Posicao.Y, 35, 20);

            InicializarAnimacoes();

            // The sound starts only if it is not already playing, so several waves created close
            // together do not restart it.
            if (Sons.donzie_terremoto.State != Microsoft.Xna.Framework.Audio.SoundState.Playing)
            {
                Sons.TocarSomCenario(Sons.donzie_terremoto);
            }
        }

        public override void InicializarAnimacoes()
        {
            var terremoto = new Animacao(Texturas.t_objetos, Texturas.terremoto, 10, 4, 51, 25);
            terremoto.IsLoop = true;
            Animacoes.AddAnimacao(terremoto, "terremoto");

            Animacoes.animacaoAtual = "terremoto";
        }

        public override void Update(GameTime gameTime)
        {
            var posicao = Posicao;
            // Speed is scaled by elapsed seconds. With deslocamentoX -60 a wave starting at x=80
            // passes -100 after (80+100)/60 = 3 s.
            posicao.X = posicao.X + deslocamentoX * (float)gameTime.ElapsedGameTime.TotalSeconds;
            Posicao = posicao;
            // Only the box's position is updated; its 35x20 size stays as set in the constructor.
            var corpo = _corpo.Value;
            corpo.X = (int)Posicao.X + 10;
            corpo.Y = (int)Posicao.Y + 5;
            _corpo = corpo;
            Animacoes.Update(gameTime);

            // Bounds are fixed values in the same coordinates as Posicao, not relative to the
            // camera.
            if (Posicao.X < -100 | Posicao.X > 300)
            {
                destruir = true;
            }
        }


    }
}
