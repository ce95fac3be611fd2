/*
 * A particle emitter at one point. While active, each Update emits between EmissoesMinimas and
 * EmissoesMaximas ParticulaNova at Posicao, each with a texture from Texturas, while fewer than
 * LimiteMaximoParticulas are alive. The velocity and acceleration lists are read at random
 * (Aleatorio) or in turn (Sequencial), and an empty list gives zero. Every Update advances the
 * particles and drops those that are no longer visible; Draw draws those left.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace ZenmeVel.Particulas
{
    public class EmissorPonto : Emissor
    {
        public const float TEMPO_VIDA = 1.0f;
        public static readonly Vector2 ESCALA_INICIAL = Vector2.One;
        public static readonly Vector2 ESCALA_FINAL = new Vector2(0.25f);

        private List<Vector2> _velocidadesLineares;
        private List<Vector2> _aceleracoesLineares;
        private List<float> _velocidadesAngulares;
        private List<float> _aceleracoesAngulares;

        /// <summary>
        /// Counts the particles emitted, so Sequencial takes each list's next value in turn.
        /// </summary>
        private int _sequencia;

        public EmissorPonto(Game game, Camera camera, List<Texture2D> texturas, SorteioVelocidadeParticulas sorteioVelocidadeParticulas, Vector2 posicao, List<Vector2> velocidadesLineares, List<Vector2> aceleracoesLineares, List<float> velocidadesAngulares, List<float> aceleracoesAngulares)
            : base(game, camera, texturas, TipoEmissorNovo.PONTO, sorteioVelocidadeParticulas)
        {
            _posicao = posicao;
            _particulas = new List<ParticulaNova>();
            _velocidadesLineares = velocidadesLineares;
            _aceleracoesLineares = aceleracoesLineares;
            _velocidadesAngulares = velocidadesAngulares;
            _aceleracoesAngulares = aceleracoesAngulares;
        }

        private T Sortear<T>(List<T> valores)
        {
            if (valores.Count == 0)
                return default(T);
            if (_sorteioVelocidadeParticulas == SorteioVelocidadeParticulas.Sequencial)
                return valores[_sequencia % valores.Count];
            return valores[rand.Next(valores.Count)];
        }

        public override void Update(GameTime gameTime)
        {
            if (_ativo)
            {
                int emissoes = rand.Next(_emissoesMinimas, _emissoesMaximas + 1);
                for (int i = 0; i < emissoes && _particulas.Count < _limiteMaximoParticulas; i++)
                {
                    _particulas.Add(new ParticulaNova(_game, _texturas[rand.Next(_texturas.Count)], _posicao, TEMPO_VIDA,
                        Sortear(_velocidadesLineares), Sortear(_aceleracoesLineares),
                        Sortear(_velocidadesAngulares), Sortear(_aceleracoesAngulares),
                        ESCALA_INICIAL, ESCALA_FINAL));
                    _sequencia++;
                    _isEmitiuParticulas = true;
                }
            }

            for (int i = 0; i < _particulas.Count; i++)
            {
                _particulas[i].Update(gameTime);
                if (!_particulas[i].Visivel)
                {
                    _particulas.RemoveAt(i);
                    i--;
                }
            }
        }

        public override void Draw()
        {
            foreach (ParticulaNova particula in _particulas)
                particula.Draw(_camera);
        }
    }
}
