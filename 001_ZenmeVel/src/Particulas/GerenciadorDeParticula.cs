/*
 * Particle emitter that releases a fixed number of particles in bursts and then keeps the live
 * ones updated and drawn. Each Update adds elapsed time, and once the emission interval has passed
 * it emits one burst. Each slot in the burst uses up one unit of the remaining count, and only the
 * ExplosaoMadeira type actually adds a Particula. After that, every live particle is updated, and
 * the ones with no life left are removed. One constructor takes separate textures, each turned
 * into a region covering the whole texture. The other takes a packed texture plus its regions.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using ZenmeVel.TexturePacker;

namespace ZenmeVel.Particulas
{
    public class GerenciadorDeParticula
    {
        /// <summary>
        /// Random source for particle creation. Its seed comes from the emitter position (see
        /// constructor).
        /// </summary>
        private System.Random _randomico;
        private Vector2 _localEmissor;

        private List<Particula> _particulas;
        private Texture2D[] _texturas;
        private TextureRegion[] _regioes;
        private Texture2D _pack;

        /// <summary>
        /// Used as the number of particles emitted per burst.
        /// </summary>
        private int _totalParticulasPorSegundo;
        /// <summary>
        /// Particles still to be emitted. It counts down, and emission stops at zero.
        /// </summary>
        private int _quantidadeParticulas;
        private int _tempoDeVidaBase;
        private float _segundosPorEmissao;

        private TipoEmissor _tipoEmissor;

        private Vector2 _minVelocidade;
        private Vector2 _maxVelocidade;

        private float _minVelocidadeAngular;
        private float _maxVelocidadeAngular;

        private float _minAceleracao;
        private float _maxAceleracao;

        public Vector2 Posicao
        {
            get { return _localEmissor; }
            set { _localEmissor = value; }
        }

        public Vector2 VelocidadeMin
        {
            get { return _minVelocidade; }
            set { _minVelocidade = value; }
        }

        public Vector2 VelocidadeMax
        {
            get { return _maxVelocidade; }
            set { _maxVelocidade = value; }
        }

        public float VelocidadeAngularMin
        {
            get { return _minVelocidadeAngular; }
            set { _minVelocidadeAngular = value; }
        }

        public float VelocidadeAngularMax
        {
            get { return _maxVelocidadeAngular; }
            set { _maxVelocidadeAngular = value; }
        }

        public float AceleracaoMin
        {
            get { return _minAceleracao; }
            set { _minAceleracao = value; }
        }

        public float AceleracaoMax
        {
            get { return _maxAceleracao; }
            set { _maxAceleracao = value; }
        }

        public int QuantidadeParticulas
        {
            // Live particles plus particles not yet emitted. It reaches 0 only when the emitter
            // has run out and every particle has died.
            get { return _particulas.Count + _quantidadeParticulas; }
        }

        private float _tempoTotal;

        Random random;
        public GerenciadorDeParticula(TipoEmissor tipoEmissor, Texture2D[] texturas,
            Vector2 posicao, Vector2 minVelocidade, Vector2 maxVelocidade,
            float minAceleracao, float maxAceleracao, float minVelocidadeAngular,
            float maxVelocidadeAngular, int quantidadeParticulas, int totalParticulasPorSegundo,
            int tempoDeVidaBase, int emissaoPorSegundo)
        {
            _tipoEmissor = tipoEmissor;
            _localEmissor = posicao;
            _texturas = texturas;
            // Each region covers its whole texture with a centered origin, so region index i
            // matches texture index i.
            _regioes = Array.ConvertAll(texturas, t => new TextureRegion { Bounds = t.Bounds, OriginCenter = new Vector2(t.Width / 2f, t.Height / 2f) });
            _totalParticulasPorSegundo = totalParticulasPorSegundo;
            _quantidadeParticulas = quantidadeParticulas;
            _tempoDeVidaBase = tempoDeVidaBase;
            // For example, 20 gives 0.05 s between bursts. With 0, the float division gives
            // infinity and no burst ever fires.
            _segundosPorEmissao = 1f / emissaoPorSegundo;

            _particulas = new List<Particula>();

            // Seeded with the truncated sum X + Y, so emitters whose coordinates sum to the same
            // integer produce identical particle sequences.
            _randomico = new System.Random((int)(posicao.X + posicao.Y));

            _minAceleracao = minAceleracao;
            _maxAceleracao = maxAceleracao;

            _minVelocidade = minVelocidade;
            _maxVelocidade = maxVelocidade;

            _minVelocidadeAngular = minVelocidadeAngular;
            _maxVelocidadeAngular = maxVelocidadeAngular;

            // Separate generator with the same seed, used only by RandomBetween, so calling
            // RandomBetween doesn't change the particles created.
            random = new System.Random((int)(posicao.X + posicao.Y));
        }


        public GerenciadorDeParticula(TipoEmissor tipoEmissor, Texture2D pack, TextureRegion[] regioes,
            Vector2 posicao, Vector2 minVelocidade, Vector2 maxVelocidade,
            float minAceleracao, float maxAceleracao, float minVelocidadeAngular,
            float maxVelocidadeAngular, int quantidadeParticulas, int totalParticulasPorSegundo,
            int tempoDeVidaBase, int emissaoPorSegundo)
        {
            _pack = pack;
            _tipoEmissor = tipoEmissor;
            _localEmissor = posicao;
            _regioes = regioes;
            _totalParticulasPorSegundo = totalParticulasPorSegundo;
            _quantidadeParticulas = quantidadeParticulas;
            _tempoDeVidaBase = tempoDeVidaBase;
            _segundosPorEmissao = 1f / emissaoPorSegundo;

            _particulas = new List<Particula>();

            _randomico = new System.Random((int)(posicao.X + posicao.Y));

            _minAceleracao = minAceleracao;
            _maxAceleracao = maxAceleracao;

            _minVelocidade = minVelocidade;
            _maxVelocidade = maxVelocidade;

            _minVelocidadeAngular = minVelocidadeAngular;
            _maxVelocidadeAngular = maxVelocidadeAngular;

            random = new System.Random((int)(posicao.X + posicao.Y));
        }

        public void Update(GameTime gameTime)
        {
            // Once the count is used up, emission is skipped, but the particles below are still
            // updated.
            if (_quantidadeParticulas > 0)
            {
                _tempoTotal += (float)gameTime.ElapsedGameTime.TotalSeconds;

                // At most one burst per frame. Because the timer is reset to zero rather than
                // reduced by the interval, time beyond the interval is discarded.
                if (_tempoTotal > _segundosPorEmissao)
                {
                    // The burst stops early if the count runs out. For example, with 5 left and
                    // bursts of 3, the emitter emits 3 and then 2.
                    for (int i = 0; i < _totalParticulasPorSegundo && _quantidadeParticulas > 0; i++)
                    {
                        switch (_tipoEmissor)
                        {
                            case TipoEmissor.Fumaca:
                                break;

                            case TipoEmissor.Vapor:
                                break;

                            case TipoEmissor.ExplosaoMadeira:
                                _particulas.Add(CriarParticulaExplosaoMadeira());
                                break;
                        }

                        // Decremented for every type, including Fumaca and Vapor, which add no
                        // particle.
                        _quantidadeParticulas--;
                    }

                    _tempoTotal = 0;
                }
            }

            for (int particleIndex = 0; particleIndex < _particulas.Count; particleIndex++)
            {
                _particulas[particleIndex].Update(gameTime); //atualiza a particula

                if (_particulas[particleIndex].tempoVidaRestante <= 0) //caso a particula esteja velha
                {
                    _particulas.RemoveAt(particleIndex);
                    // Steps back after RemoveAt so the element that shifted into this index is not
                    // skipped.
                    particleIndex--;
                }
            }
        }

        private Particula CriarParticulaExplosaoMadeira()
        {
            // The same index selects the region and, when separate textures were given, the
            // matching texture.
            int indice = _randomico.Next(_regioes.Length);
            TextureRegion texture = _regioes[indice];
            Vector2 position = _localEmissor;
            // Each velocity component falls in [-1, 1), so particles spread in every direction
            // from the emitter.
            Vector2 velocity = new Vector2(
                    1f * (float)(_randomico.NextDouble() * 2 - 1),
                    1f * (float)(_randomico.NextDouble() * 2 - 1));
            float angle = 0f;
            float angularVelocity = 0.1f * (float)(_randomico.NextDouble() * 2 - 1);
            Color color = Color.White;
            // Size falls in [0, 1).
            float size = (float)_randomico.NextDouble();
            // Next(40) returns 0 to 39, so the lifetime passed to the particle is between 20 and
            // 59.
            int ttl = 20 + _randomico.Next(40);

            // When separate textures exist, the one matching the region is used. Otherwise the
            // packed texture is used with the region.
            return new Particula(_texturas != null ? _texturas[indice] : _pack, texture, position, 0f, velocity, angle,
                angularVelocity, color, size, ttl);
        }

        /// <summary>
        /// Returns a uniform value in [min, max). For min 2 and max 6 with NextDouble 0.25, that
        /// gives 2 + 0.25 × 4 = 3.
        /// </summary>
        public float RandomBetween(float min, float max)
        {
            return min + (float)random.NextDouble() * (max - min);
        }

        public void Draw(Camera camera)
        {
            // Particles are drawn in list order, so later-emitted particles appear on top of older
            // ones.
            for (int i = 0; i < _particulas.Count; i++)
            {
                _particulas[i].Draw(camera); //desenha as particulas com as posicoes atualizadas
            }
        }
    }
}
