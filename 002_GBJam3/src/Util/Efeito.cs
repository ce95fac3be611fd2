/*
 * One-shot visual effect. It plays a single non-looping animation from Texturas.t_objetos at a
 * fixed position and sets Destruir once that animation reports it has finished. Removal is left to
 * whoever holds the object.
 */
using ZenmeVel;
using ZenmeVel.Sprites.Animacao;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using ZenmeVel.TexturePacker;
using MonoGameExtensions;
using ZenmeVel.Sprites;
using GBJam3.Util;

namespace GBJam3.Util
{
    public class Efeito : Sprite
    {
        Camera camera;

        public bool Destruir;

        public Efeito(Camera camera, Vector2 posicao, TextureRegion efeito, int fps, int colunas, int largura, int altura)
        {

            this.camera = camera;
            this.Posicao = posicao;

            Animacoes = new GerenciadorDeAnimacao(camera);
            var a = new Animacao(Texturas.t_objetos, efeito, fps, colunas, largura, altura);
            a.IsLoop = false;
            Animacoes.AddAnimacao(a, "efeito");

            Animacoes.animacaoAtual = "efeito";

        }

        public void Update(GameTime gameTime)
        {
            // Checked before advancing, so Destruir becomes true one Update after the Update in
            // which the animation finished.
            if (Animacoes.AnimacaoAtual.Finalizada)
            {
                Destruir = true;
            }

            Animacoes.Update(gameTime);
        }

        public void Draw(GameTime gameTime)
        {
            Animacoes.Draw(Posicao, Orientacao);
        }
    }
}
