/*
 * Projectile fired by the player or by an enemy, chosen by TipoTiro. It travels horizontally at 90
 * units per second in its DirecaoTiro and animates with the matching sprite sheet. It raises
 * Remover when more than four seconds of game time have passed since creation, or when its hit box
 * touches any level collision rectangle. Remover is only a flag; Tiro keeps updating and drawing
 * until whoever holds it stops doing so.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using ZenmeVel;
using ZenmeVel.Sprites;
using ZenmeVel.Sprites.Animacao;
using ZenmeVel.TexturePacker;
using GBJam3.Objetos.Inimigos;
using GBJam3.Objetos.Inimigos.Chefao;
using GBJam3.Util;
using MonoGameExtensions;
using ZenmeVel.Level;

namespace GBJam3.Objetos
{
    public class Tiro : Sprite
    {
        public TipoTiro tipo;
        public Camera camera;
        public Vector2 velocidade = Vector2.Zero;
        public DirecaoTiro direcao;
        public bool Remover;
        public float ultimavirada;
        public bool rebatido;


        /// <summary>
        /// Hit box from the current frame. For the 15x9 shot frames it is x+3, y, width 15-5=10 and
        /// height 9+1=10.
        /// </summary>
        public Rectangle Corpo
        {
            get
            {
                return new Rectangle(
                    (int)Posicao.X + (int)(Animacoes.animacoes[Animacoes.animacaoAtual].DimensaoFrame.X / 5), //X
                    (int)Posicao.Y, //Y
                    (int)Animacoes.animacoes[Animacoes.animacaoAtual].DimensaoFrame.X - (int)(Animacoes.animacoes[Animacoes.animacaoAtual].DimensaoFrame.X / 3), //Largura
                    (int)Animacoes.animacoes[Animacoes.animacaoAtual].DimensaoFrame.Y+1); //Altura
            }
        }

        List<Rectangle> ColisoesLevel;

        float inicio;

        /// <summary>
        /// Private position that accumulates movement. Posicao is copied from it every Update, and
        /// Draw uses it directly.
        /// </summary>
        Vector2 posicao;

        public Tiro(List<Rectangle> colisoes, Camera camera, TipoTiro tipo, DirecaoTiro direcao, Vector2 posicao, GameTime gameTime)
        {
            ColisoesLevel = colisoes;
            this.camera = camera;
            this.tipo = tipo;
            this.posicao = posicao;
            this.direcao = direcao;

            // Creation time is kept in game seconds, so the lifetime check does not depend on
            // frame rate.
            inicio = (float)gameTime.TotalGameTime.TotalSeconds;

            // Direction sets both the sprite flip and the sign of the speed: +90 for Direita and
            // -90 otherwise.
            if (direcao == DirecaoTiro.Direita)
            {
                Orientacao = SpriteEffects.None;

                velocidade.X = 90;
            }
            else
            {
                Orientacao = SpriteEffects.FlipHorizontally;

                velocidade.X = -90;
            }

            var GerenciadorAnimTiro = new GerenciadorDeAnimacao(camera);
            Animacao anim_tiro_inimigo;
            Animacao anim_tiro_jogador;
            // Both types register their animation under the same key, tiro, so Update, Draw and
            // Corpo need no branch by type. Only the sheet and the column count (4 for enemies, 3
            // for the player) differ.
            if (tipo == TipoTiro.Inimigo)
            {
                anim_tiro_inimigo = new Animacao(Texturas.t_objetos, Texturas.arqueiro_tiro, 5, 4, 15, 9);
                anim_tiro_inimigo.IsLoop = true;
                GerenciadorAnimTiro.AddAnimacao(anim_tiro_inimigo, "tiro");
            }
            else if (tipo == TipoTiro.Jogador)
            {
                anim_tiro_jogador = new Animacao(Texturas.t_objetos, Texturas.jogador_tiro, 5, 3, 15, 9);
                anim_tiro_jogador.IsLoop = true;
                GerenciadorAnimTiro.AddAnimacao(anim_tiro_jogador, "tiro");
            }
            GerenciadorAnimTiro.animacaoAtual = "tiro";
            Animacoes = GerenciadorAnimTiro;
        }

        public void Update(GameTime gameTime)
        {
            Animacoes.Update(gameTime);
            posicao.X += (float)gameTime.ElapsedGameTime.TotalSeconds * velocidade.X;
            if (gameTime.TotalGameTime.TotalSeconds > inicio + 4)
            {
                Remover = true;
            }
            // Posicao must be updated before the collision loop, because Corpo is computed from
            // Posicao.
            Posicao = posicao;

            // Any overlap sets the flag. Later rectangles are still checked, but they can only set
            // the same flag.
            for(int i = 0; i<ColisoesLevel.Count; i++)
            {
                if (Corpo.Intersects(ColisoesLevel[i])){
                    Remover = true;
                }
            }
           
        }
        public void Draw(GameTime gameTime)
        {
            Animacoes.Draw(posicao, Orientacao);

            if (Constantes.DebugAtivo)
            {
                Debug.RenderRectangle(camera, Corpo);
            }
        }
    }
}
