/*
 * Abstract enemy sprite that stores the level, its map collision list, the camera and the player,
 * and passes each Update call on to the subclass's UpdateInimigo. Its Corpo hitbox comes from the
 * current animation frame unless a fixed rectangle is set in _corpo. Hit-feedback effects are
 * queued into efeitos. Public state such as Morreu, Atacando and CorpoAtaque is written by
 * subclasses and exposed to other code.
 */
using System.Collections.Generic;
using ZenmeVel.Sprites;
using Microsoft.Xna.Framework;
using ZenmeVel.Sprites.Animacao;
using Microsoft.Xna.Framework.Graphics;
using GBJam3.Cenas;
using ZenmeVel;
using GBJam3.Util;

namespace GBJam3.Objetos
{
    public abstract class BaseInimigo : Sprite
    {
        /// <summary>
        /// Holds a reference to the map's list, not a copy, so changes made to that list later are
        /// seen here too.
        /// </summary>
        protected List<Rectangle> ColisoesLevel;

        public Camera camera;
        public Jogador jogador;
        public bool Morreu = false;
        public List<Efeito> efeitos;

        /// <summary>
        /// When a subclass sets this, Corpo returns it as is and skips the frame-based calculation.
        /// </summary>
        protected Rectangle? _corpo = null;
        public Rectangle Corpo
        {
            get
            {
                if (_corpo == null)
                {
                    // The hitbox is the middle of the frame: it starts a third of the width in and
                    // a fifth of the height down. Its width is the frame width minus two thirds of
                    // it, and its height is 80 percent of the frame height plus 2. For a 37 by 26
                    // frame that gives offsets 12 and 5 and a 13 by 22 box.
                    return new Rectangle((int)(Posicao.X) + (int)(Animacoes.animacoes[Animacoes.animacaoAtual].DimensaoFrame.X/3), (int)(Posicao.Y) + (int)(Animacoes.animacoes[Animacoes.animacaoAtual].DimensaoFrame.Y / 5), (int)Animacoes.animacoes[Animacoes.animacaoAtual].DimensaoFrame.X - (int)(Animacoes.animacoes[Animacoes.animacaoAtual].DimensaoFrame.X / 1.5), (int)(Animacoes.animacoes[Animacoes.animacaoAtual].DimensaoFrame.Y / 1.25) + 2);
                }
                else
                {
                    return _corpo.Value;
                }
                
            }
        }
        public Rectangle CorpoAtaque = new Rectangle();

        public BaseLevel level;
        public bool Atacando = false;

        public BaseInimigo(BaseLevel level, Camera camera, Jogador jogador)
        {
            this.ColisoesLevel = level.mapa.corposColisao;
            this.camera = camera;
            this.jogador = jogador;
            this.level = level;
            this.efeitos = new List<Efeito>();
        }

        public void Update(GameTime gameTime)
        {
            UpdateInimigo(gameTime);
        }

        /// <summary>
        /// Places a feedback effect level with the shot, 12 px above its vertical center, on
        /// whichever side the shot came from. A shot whose left edge is left of the body draws the
        /// effect unflipped at Posicao. Otherwise the effect is moved right by the body width and
        /// flipped horizontally.
        /// </summary>
        public void AdicionarEfeitoFeedbackTiro(Rectangle CorpoTiro)
        {
            Vector2 pos = Posicao;
            pos.Y = CorpoTiro.Center.Y - 12;
            if (CorpoTiro.Left < Corpo.Left)
            {
                this.efeitos.Add(new Efeito(this.camera, pos, Texturas.feedback_morte_inimigo, 6, 3, 20, 22));
                // The effect just added is always the last item, so its orientation is set by
                // index right after Add.
                this.efeitos[this.efeitos.Count - 1].Orientacao = SpriteEffects.None;
            }
            else
            {
                pos.X = pos.X + Corpo.Width;
                this.efeitos.Add(new Efeito(this.camera, pos, Texturas.feedback_morte_inimigo, 6, 3, 20, 22));
                this.efeitos[this.efeitos.Count - 1].Orientacao = SpriteEffects.FlipHorizontally;
            }
        }

        public abstract void UpdateInimigo(GameTime gameTime);
        public abstract void Draw(GameTime gameTime);

    }
}
