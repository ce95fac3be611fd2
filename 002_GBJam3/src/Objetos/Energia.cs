/*
 * Power pickup that plays a looping shine animation. When the player's body rectangle overlaps its
 * 12x14 box, it flags itself for removal and adds power through ConstantesJogador.
 */
using GBJam3.Cenas;
using GBJam3.Util;
using ZenmeVel;
using ZenmeVel.Sprites.Animacao;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace GBJam3.Objetos
{
    public class Energia : BaseObjeto
    {
        private BaseLevel level;
        private bool quebrando;
        /// <summary>
        /// The sprite is drawn 1 pixel above posicao while _corpo keeps the unshifted point;
        /// posicao (40, 60) draws at (40, 59) with a box spanning x 40 to 52 and y 60 to 74.
        /// </summary>
        public Energia(BaseLevel level, Camera camera, Vector2 posicao) : base(camera, TipoObjeto.Energia, new Vector2(posicao.X, posicao.Y-1))
        {
            this.level = level;
            this._corpo = new Rectangle((int)posicao.X, (int)posicao.Y, 12, 14);

            GerenciadorDeAnimacao manager = new GerenciadorDeAnimacao(camera);

            Animacao pisca = new Animacao(Texturas.t_objetos, Texturas.item_brilho, 6, 2, 12, 14);
            pisca.IsLoop = true;

            manager.AddAnimacao(pisca, "pisca");

            manager.animacaoAtual = "pisca";

            Animacoes = manager;
        }
        public override void UpdateObjeto(GameTime gameTime)
        {
            if (level.Jogador.Corpo.Intersects(this.Corpo))
            {
                this.Remover = true;
                ConstantesJogador.AdicionarPoder();
            }
            this.Animacoes.Update(gameTime);
        }
        public override void Draw(GameTime gameTime)
        {
            this.Animacoes.Draw(Posicao, SpriteEffects.None);
        }
    }
}
