/*
 * Breakable vase, drawn as a static region until it breaks. It breaks when the player's attack box
 * overlaps it while IsHit is set, or when a reflected or player-fired shot hits it. Breaking asks
 * the level for an item at the vase's position, plays the break sound and starts a one-shot
 * animation. When that animation finishes, the vase flags itself for removal.
 */
using GBJam3.Cenas;
using GBJam3.Util;
using ZenmeVel;
using ZenmeVel.Sprites;
using ZenmeVel.Sprites.Animacao;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace GBJam3.Objetos
{
    public class Vaso : BaseObjeto
    {
        private BaseLevel level;
        private bool quebrando;
        private Vector2 pAnima;
        /// <summary>
        /// The draw position is 1 pixel below posicao, and the 16x16 _corpo stays at the unshifted
        /// point.
        /// </summary>
        public Vaso(BaseLevel level, Camera camera, Vector2 posicao) : base(camera, TipoObjeto.Vaso, new Vector2(posicao.X, posicao.Y+1))
        {
            this.level = level;
            this._corpo = new Rectangle((int)posicao.X, (int)posicao.Y,16, 16);

            GerenciadorDeAnimacao manager = new GerenciadorDeAnimacao(camera);

            Animacao parado = new Animacao(Texturas.t_objetos, Texturas.vaso_quebrando,12, 5,32,21);
            parado.IsLoop = false;
            manager.AddAnimacao(parado, "quebrando");
            manager.animacaoAtual = "quebrando";
            Animacoes = manager;
        }
        public override void UpdateObjeto(GameTime gameTime)
        {
            // The animation advances only while breaking, and Finalizada on the non-looping
            // animation is what triggers removal.
            if (quebrando)
            {
                this.Animacoes.Update(gameTime);
                if (this.Animacoes.AnimacaoAtual.Finalizada)
                {
                    this.Remover = true;
                }
            }
            
            // The non-short-circuit & evaluates all three operands, and !quebrando keeps a second
            // hit from spawning another item or sound.
            if (level.Jogador.CorpoHit.Intersects(this.Corpo) & level.Jogador.IsHit & !quebrando)
            {
                quebrando = true;
                level.GerarItemVaso(Posicao);
                Sons.TocarSomCenario(Sons.vaso_quebra);
            }

            // Only shots with rebatido set or of the player's type count, and each one that breaks
            // the vase is flagged for removal; after the first, !quebrando stops any other shot
            // from being consumed.
            for(int i = 0; i < level.tiros.Count; i++)
            {
                if (this.Corpo.Intersects(level.tiros[i].Corpo) && (level.tiros[i].rebatido || level.tiros[i].tipo == TipoTiro.Jogador) && !quebrando)
                {
                    quebrando = true;
                    level.tiros[i].Remover = true;
                    level.GerarItemVaso(Posicao);
                    Sons.TocarSomCenario(Sons.vaso_quebra);
                }
            }
        }
        public override void Draw(GameTime gameTime)
        {
            if (quebrando)
            {
                // The break frames are 32x21, larger than the 16x16 vase, so they are shifted up 5
                // and left 10; Posicao (100, 81) draws the animation at (90, 76).
                pAnima = Posicao;
                pAnima.Y -= 5;
                pAnima.X -= 10;
                this.Animacoes.Draw(pAnima, SpriteEffects.None);
            }
            else
            {
                this.camera.RenderDraw(Texturas.t_objetos, Texturas.vaso, Posicao,0,Vector2.Zero,false);
            }
        }
    }
}
