/*
 * One particle of GerenciadorDeParticula: a region of a texture pack that moves by its velocity,
 * turns by its angular velocity and lives a number of updates. Each Update takes one from
 * tempoVidaRestante; the manager drops the particle when it reaches 0.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using ZenmeVel.TexturePacker;

namespace ZenmeVel.Particulas
{
    public class Particula
    {
        private Texture2D _pack;
        private TextureRegion _regiao;
        private Vector2 _posicao;
        /// <summary>
        /// Fraction the velocity grows by on each Update; 0 keeps it constant.
        /// </summary>
        private float _aceleracao;
        private Vector2 _velocidade;
        private float _angulo;
        private float _velocidadeAngular;
        private Color _cor;
        private float _tamanho;

        public int tempoVidaRestante;

        public Particula(Texture2D pack, TextureRegion regiao, Vector2 posicao, float aceleracao, Vector2 velocidade, float angulo, float velocidadeAngular, Color cor, float tamanho, int tempoVida)
        {
            _pack = pack;
            _regiao = regiao;
            _posicao = posicao;
            _aceleracao = aceleracao;
            _velocidade = velocidade;
            _angulo = angulo;
            _velocidadeAngular = velocidadeAngular;
            _cor = cor;
            _tamanho = tamanho;
            tempoVidaRestante = tempoVida;
        }

        public void Update(GameTime gameTime)
        {
            tempoVidaRestante--;
            _velocidade *= 1f + _aceleracao;
            _posicao += _velocidade;
            _angulo += _velocidadeAngular;
        }

        public void Draw(Camera camera)
        {
            camera.RenderDraw(_pack, _regiao, _posicao, _cor, _angulo, _tamanho, _regiao.OriginCenter);
        }
    }
}
