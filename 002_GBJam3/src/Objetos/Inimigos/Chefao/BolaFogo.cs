/*
 * Moves a projectile in a straight line at a velocity given in pixels per second, keeps a 21 by 25
 * hitbox at its position and loops one animation. Donzie spawns three of these per fire attack,
 * tests them against the player and drops them once destruir is set.
 */
using ZenmeVel;
using Microsoft.Xna.Framework;
using ZenmeVel.Sprites.Animacao;
using Microsoft.Xna.Framework.Graphics;

namespace GBJam3.Objetos.Inimigos.Chefao
{
    class BolaFogo : Especial
    {
        public Vector2 velocidade;
        public BolaFogo(Camera camera, Vector2 posicao, Vector2 velocidade, SpriteEffects orientacao)
            : base(camera)
        {
            Posicao = posicao;
            this.velocidade = velocidade;
            Orientacao = orientacao;
            _corpo = new Rectangle((int)Posicao.X, (int)Posicao.Y, 21, 25);
            InicializarAnimacoes();
        }
        public override void InicializarAnimacoes()
        {
            Animacao a_bolaFogo = new Animacao(Util.Texturas.t_objetos, Util.Texturas.bola_fogo, 10, 4, 32, 20);
            a_bolaFogo.IsLoop = true;

            Animacoes.AddAnimacao(a_bolaFogo, "bolaFogo");
            Animacoes.animacaoAtual = "bolaFogo";
            
        }
        public override void Update(GameTime gameTime)
        {
            Posicao += velocidade * (float)gameTime.ElapsedGameTime.TotalSeconds;

            Rectangle c = _corpo.Value;
            c.X = (int)Posicao.X; c.Y = (int)Posicao.Y;

            if (Orientacao == SpriteEffects.None)
            {
                // With no flip the hitbox starts 10 pixels right of Posicao, so at X 50 it spans
                // 60 to 81.
                c.X += 10;
            }

            _corpo = c;

            Animacoes.Update(gameTime);

            // Leaving the X range 0 to 300 flags the projectile for removal by the list that owns
            // it.
            if ((Posicao.X < 0) || (Posicao.X > 300))
            {
                destruir = true;
            }

        }

    }
}
