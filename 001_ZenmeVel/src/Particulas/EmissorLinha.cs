/*
 * A particle emitter spread along a line. It places a row of point emitters at even steps from its
 * position, going right, left, down or up, and drives them as a group. Update switches the points
 * on or off by the line's active flag and mode, shares the particle cap among them, then updates
 * each point. Draw draws the points only while the line is active. PosicaoLinha moves the whole
 * row, while the inherited Posicao changes only the stored start point.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace ZenmeVel.Particulas
{
    public class EmissorLinha : Emissor
    {
        private TipoEmissorLinha _tipoEmissorLinha;

        /// <summary>
        /// Filled once in the constructor; PosicaoLinha recomputes the spacing from this list's
        /// count.
        /// </summary>
        private List<EmissorPonto> _emissoresPonto;

        /// <summary>
        /// O deslocamento das partículas neste emissor
        /// </summary>
        private float _deslocamento;

        /// <summary>
        /// Fraction of points switched on per Update in random mode; the property keeps it within 0
        /// to 1.
        /// </summary>
        private float _porcentagemEmissoresAtivos;

        /// <summary>
        /// This instance's own unseeded Random, separate from the static one in Emissor; it rolls
        /// which points are active.
        /// </summary>
        private Random rand;

        public TipoEmissorLinha TipoEmissorLinha { get { return _tipoEmissorLinha; } }

        public List<EmissorPonto> EmissoresPonto { get { return _emissoresPonto; } }

        public float PorcentagemEmissoresAtivos
        {
            get { return _porcentagemEmissoresAtivos; }
            // Out-of-range values are clamped, e.g. 1.5 becomes 1 and -0.2 becomes 0.
            set
            {
                //valor entre 0 e 1
                if (value < 0.0f)
                    _porcentagemEmissoresAtivos = 0.0f;
                else if (value > 1.0f)
                    _porcentagemEmissoresAtivos = 1.0f;
                else
                    _porcentagemEmissoresAtivos = value;
            }
        }

        public Vector2 PosicaoLinha
        {
            get { return _posicao; }
            set 
            {
                _posicao = value;
                // Respaces the existing points from the new start: length 100 with 4 points gives
                // steps of 25, so Horizontal_Direita puts them at X, X+25, X+50 and X+75. With no
                // points, every loop is skipped.
                float deslocamentoPorEmissor = _deslocamento / _emissoresPonto.Count;
                Vector2 pos = _posicao;
                if (_tipoEmissorLinha == TipoEmissorLinha.Horizontal_Direita)
                {
                    foreach (EmissorPonto ep in _emissoresPonto)
                    {
                        ep.Posicao = pos;
                        pos.X += deslocamentoPorEmissor;
                    }
                }
                else if (_tipoEmissorLinha == TipoEmissorLinha.Horizontal_Esquerda)
                {
                    foreach (EmissorPonto ep in _emissoresPonto)
                    {
                        ep.Posicao = pos;
                        pos.X -= deslocamentoPorEmissor;
                    }
                }
                else if (_tipoEmissorLinha == TipoEmissorLinha.Vertical_Baixo)
                {
                    foreach (EmissorPonto ep in _emissoresPonto)
                    {
                        ep.Posicao = pos;
                        pos.Y += deslocamentoPorEmissor;
                    }
                }
                else if (_tipoEmissorLinha == TipoEmissorLinha.Vertical_Cima)
                {
                    foreach (EmissorPonto ep in _emissoresPonto)
                    {
                        ep.Posicao = pos;
                        pos.Y -= deslocamentoPorEmissor;
                    }
                }
            }
        }

        public EmissorLinha(Game game, Camera camera, List<Texture2D> texturas, SorteioVelocidadeParticulas sorteioVelocidadeParticulas, Vector2 posicao, float deslocamento, TipoEmissorLinha tipoEmissorLinha, int numeroEmissoresPonto) : base(game, camera, texturas, TipoEmissorNovo.LINHA, sorteioVelocidadeParticulas)
        {
            _posicao = posicao;
            _deslocamento = deslocamento;
            _tipoEmissorLinha = tipoEmissorLinha;
            _porcentagemEmissoresAtivos = 1.0f;

            /* A quantidade de EmissorPonto pertencentes a este EmissorLinha. */
            if (numeroEmissoresPonto <= 0) numeroEmissoresPonto = 1;
            _emissoresPonto = new List<EmissorPonto>();

            // The loop decides how many points exist, adding one per step while more than half a
            // step short of the line's end. Length 100 with 4 points gives offsets 0, 25, 50 and
            // 75. A length of 0 or less adds none, and Update then does nothing.
            float deslocamentoPorEmissor = _deslocamento / numeroEmissoresPonto;
            if (_tipoEmissorLinha == TipoEmissorLinha.Horizontal_Direita)
            {
                for (float i = _posicao.X; i < _posicao.X + _deslocamento - deslocamentoPorEmissor / 2; i += deslocamentoPorEmissor)
                {
                    // Each point starts in random mode with empty lists and shares the line's
                    // textures and camera.
                    _emissoresPonto.Add(new EmissorPonto(game, camera, texturas, SorteioVelocidadeParticulas.Aleatorio, new Vector2(i, _posicao.Y), new List<Vector2>(), new List<Vector2>(), new List<float>(), new List<float>()));
                }
            }
            else if (_tipoEmissorLinha == TipoEmissorLinha.Horizontal_Esquerda)
            {
                for (float i = _posicao.X; i > _posicao.X - _deslocamento + deslocamentoPorEmissor / 2; i -= deslocamentoPorEmissor)
                {
                    _emissoresPonto.Add(new EmissorPonto(game, camera, texturas, SorteioVelocidadeParticulas.Aleatorio, new Vector2(i, _posicao.Y), new List<Vector2>(), new List<Vector2>(), new List<float>(), new List<float>()));
                }
            }
            else if (_tipoEmissorLinha == TipoEmissorLinha.Vertical_Baixo)
            {
                for (float i = _posicao.Y; i < _posicao.Y + _deslocamento - deslocamentoPorEmissor / 2; i += deslocamentoPorEmissor)
                {
                    _emissoresPonto.Add(new EmissorPonto(game, camera, texturas, SorteioVelocidadeParticulas.Aleatorio, new Vector2(_posicao.X, i), new List<Vector2>(), new List<Vector2>(), new List<float>(), new List<float>()));
                }
            }
            else if (_tipoEmissorLinha == TipoEmissorLinha.Vertical_Cima)
            {
                for (float i = _posicao.Y; i > _posicao.Y - _deslocamento + deslocamentoPorEmissor / 2; i -= deslocamentoPorEmissor)
                {
                    _emissoresPonto.Add(new EmissorPonto(game, camera, texturas, SorteioVelocidadeParticulas.Aleatorio, new Vector2(_posicao.X, i), new List<Vector2>(), new List<Vector2>(), new List<float>(), new List<float>()));
                }
            }
            rand = new Random();
        }

        public override void Update(GameTime gameTime)
        {
            if (_emissoresPonto.Count > 0)
            {
                /* Se o emissor não estiver ativo, desativa os emissores internos */
                if (!_ativo)
                {
                    foreach (EmissorPonto ep in _emissoresPonto)
                        ep.Ativo = false;
                }
                else /* Se  o emissor estiver ativo */
                {
                    foreach (EmissorPonto ep in _emissoresPonto)
                    {
                        /* Caso Aleatório, ou seja: é selecionada qual porcentagem de emissores que estarão ativos */
                        if (_sorteioVelocidadeParticulas == SorteioVelocidadeParticulas.Aleatorio)
                        {
                            // Each point is rerolled independently on every Update. With 0.5,
                            // about half the points are on in a frame, and which ones are on
                            // changes from frame to frame.
                            if (rand.NextDouble() <= _porcentagemEmissoresAtivos)
                            {
                                ep.Ativo = true;
                                /* Aqui o valor de Limite máximo de partículas dentro do emissor é dividido  
                                 * pelo número de emissores de ponto. Pois é um monte de emissor internos
                                 * criando partículas de forma aleatória e não pontual */
                                ep.LimiteMaximoParticulas = _limiteMaximoParticulas / _emissoresPonto.Count;
                            }
                            else
                                ep.Ativo = false;
                        }
                        else if (_sorteioVelocidadeParticulas == SorteioVelocidadeParticulas.Sequencial)
                        {
                            // Sequential mode keeps every point on; any other mode leaves the
                            // flags as they were.
                            ep.Ativo = true;
                            // The cap is split by integer division: 100 over 3 points gives each
                            // 33, and a cap below the point count gives each 0.
                            ep.LimiteMaximoParticulas = _limiteMaximoParticulas / _emissoresPonto.Count;
                        }
                    }
                }

                // This runs whether or not the line is active, so points that are switched off
                // still get their Update each frame.
                foreach (EmissorPonto ep in _emissoresPonto)
                    ep.Update(gameTime);
            }
        }

        public override void Draw()
        {
            /* No draw não tem segredo... desenha-se todos os pontos emissores se o EmissorLinha 
             * estiver ativo */
            if (_ativo)
            {
                foreach (EmissorPonto ep in _emissoresPonto)
                    ep.Draw();
            }
        }

        public int getNumEmissoresPonto()
        {
            return _emissoresPonto.Count;
        }

        public EmissorPonto getEmissorPonto(int i)
        {
            // An index past the end returns a new point emitter at the origin that is not added to
            // the list, so changes to it never reach this line. A negative index reaches the list
            // indexer, which throws ArgumentOutOfRangeException.
            if (i < _emissoresPonto.Count)
            {
                return _emissoresPonto[i];
            }
            return new EmissorPonto(_game, _camera, _texturas, SorteioVelocidadeParticulas.Aleatorio, Vector2.Zero, new List<Vector2> { }, new List<Vector2> { }, new List<float> { }, new List<float> { });
        }
    }
}
