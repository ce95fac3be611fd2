/*
 * A named set of animations that share one camera. animacaoAtual names the one that Update
 * advances and Draw draws; switching the name leaves every other animation where it stopped.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace ZenmeVel.Sprites.Animacao
{
    public class GerenciadorDeAnimacao
    {
        private Camera _camera;

        public Dictionary<string, Animacao> animacoes;

        public string animacaoAtual;

        public Animacao AnimacaoAtual { get { return animacoes[animacaoAtual]; } }

        public GerenciadorDeAnimacao(Camera camera)
        {
            _camera = camera;
            animacoes = new Dictionary<string, Animacao>();
        }

        public void AddAnimacao(Animacao animacao, string nome)
        {
            animacoes[nome] = animacao;
        }

        public void Update(GameTime gameTime)
        {
            AnimacaoAtual.Update(gameTime);
        }

        public void Draw(Vector2 posicao, SpriteEffects orientacao)
        {
            AnimacaoAtual.Draw(posicao, orientacao, _camera);
        }

        public void Draw(Vector2 posicao, SpriteEffects orientacao, Color cor)
        {
            AnimacaoAtual.Draw(posicao, orientacao, _camera, cor);
        }
    }
}
