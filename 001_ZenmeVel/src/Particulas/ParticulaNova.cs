/*
 * A single particle that ages in seconds and animates over its lifetime. Update adds elapsed time
 * to the age, and once the age reaches the lifetime it hides the particle and stops changing it.
 * Before that, it fades the color from white to transparent, interpolates scale linearly from the
 * initial to the final value, and integrates rotation and position from their velocities and
 * accelerations. Draw passes the current state to the camera. Being a GameComponent, Update runs
 * automatically only if the particle is in Game.Components, while Draw always has to be called by
 * the owner.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace ZenmeVel.Particulas
{
    public class ParticulaNova : GameComponent
    {
        static System.Random rand = new System.Random();

        /// <summary>
        /// Lifetime in seconds, compared against the summed ElapsedGameTime.TotalSeconds.
        /// </summary>
        private float _tempoVida;
        private float _tempoVidaAtual;
        private Vector2 _posicao;
        private Vector2 _velocidadeLinear;
        private Vector2 _aceleracaoLinear;
        private float _rotacao;
        private float _velocidadeAngular;
        private float _aceleracaoAngular;
        private Vector2 _escala;
        private Vector2 _escalaInicial;
        private Vector2 _escalaFinal;
        private Color _cor;
        /// <summary>
        /// Set to false when the lifetime ends. This class never removes itself, so the owner has
        /// to check this flag.
        /// </summary>
        private bool _visivel;

        private Texture2D _textura;
        private Vector2 _origem;

        public float TempoVida
        {
            get { return _tempoVida; }
        }

        public float TempoVidaAtual
        {
            get { return _tempoVidaAtual; }
        }

        public Vector2 Posicao
        {
            get { return _posicao; }
        }

        public Vector2 VelocidadeLinear
        {
            get { return _velocidadeLinear; }
            set { _velocidadeLinear = value; }
        }

        public Vector2 AceleracaoLinear
        {
            get { return _aceleracaoLinear; }
            set { _aceleracaoLinear = value; }
        }

        public float Rotacao
        {
            get { return _rotacao; }
        }

        public float VelocidadeAngular
        {
            get { return _velocidadeAngular; }
            set { _velocidadeAngular = value; }
        }

        public float AceleracaoAngular
        {
            get { return _aceleracaoAngular; }
            set { _aceleracaoAngular = value; }
        }

        public Vector2 Escala
        {
            get { return _escala; }
        }

        public Vector2 EscalaInicial
        {
            get { return _escalaInicial; }
        }

        public Vector2 EscalaFinal
        {
            get { return _escalaFinal; }
        }

        public Color Cor
        {
            get { return _cor; }
            set { _cor = value; }
        }

        public bool Visivel
        {
            get { return _visivel; }
            set { _visivel = value; }
        }

        public Texture2D Textura
        {
            get { return _textura; }
        }

        public Vector2 Origem
        {
            get { return _origem; }
        }

        public ParticulaNova(Game game, Texture2D textura, Vector2 posicao, float tempoVida, Vector2 velocidadeLinear, Vector2 aceleracaoLinear, float velocidadeAngular, float aceleracaoAngular, Vector2 escalaInicial, Vector2 escalaFinal)
            : base(game)
        {
            _visivel = true;

            _textura = textura;
            // Centered origin so rotation and scaling pivot on the middle. Integer division means
            // a 33-pixel-wide texture gets origin X 16.
            _origem = new Vector2(_textura.Width / 2, _textura.Height / 2);

            _tempoVida = tempoVida;
            _tempoVidaAtual = 0.0f;
            _posicao = posicao;
            _velocidadeLinear = velocidadeLinear;
            _aceleracaoLinear = aceleracaoLinear;
            _rotacao = 0.0f;
            _velocidadeAngular = velocidadeAngular;
            _aceleracaoAngular = aceleracaoAngular;
            _escala = escalaInicial;
            _escalaInicial = _escala;
            _escalaFinal = escalaFinal;
            _cor = Color.White;
        }

        public override void Update(GameTime gameTime)
        {
            _tempoVidaAtual += (float)gameTime.ElapsedGameTime.TotalSeconds;
            // Once expired, every later Update returns here, so the final state stays frozen. A
            // lifetime of 0 hides the particle on its first update and never reaches the division
            // below.
            if (_tempoVidaAtual >= _tempoVida)
            {
                _visivel = false;
                return ;
            }

            //aqui calcula um valor entre 0 e 1. indica quao proximo de sua morte o objeto esta
            //0 eh recem-criado, 1 esta morto
            float escalaVida = _tempoVidaAtual / _tempoVida;

            //// calcula cor e transparencia baseado nessa escala
            _cor = Color.White * (1f - escalaVida);

            // calcula a escala baseado na escala transiente.
            _escala.X = escalaVida * (_escalaFinal.X - _escalaInicial.X) + _escalaInicial.X;
            // For example, an initial scale of 1, a final scale of 3 and escalaVida 0.25 give 0.25
            // × 2 + 1 = 1.5.
            _escala.Y = escalaVida * (_escalaFinal.Y - _escalaInicial.Y) + _escalaInicial.Y;

            //// calcula rotacao
            _rotacao += (float)((_velocidadeAngular) * gameTime.ElapsedGameTime.TotalSeconds);
            // Angular velocity is updated after the rotation, so this frame's rotation uses the
            // previous velocity.
            _velocidadeAngular += (float)(_aceleracaoAngular * gameTime.ElapsedGameTime.TotalSeconds);

            //// calcula posicao
            _posicao += _velocidadeLinear * (float)gameTime.ElapsedGameTime.TotalSeconds;
            // Velocity is updated after the position. With velocity (100, 0), acceleration (0, 50)
            // and 0.5 s, X moves by 50 and velocity becomes (100, 25).
            _velocidadeLinear += _aceleracaoLinear * (float)gameTime.ElapsedGameTime.TotalSeconds;
        }

        public void Draw(Camera camera)
        {
            // Passes rotation, the centered origin and the per-axis scale, so the fade and scale
            // computed in Update are what gets drawn.
            camera.RenderDraw(_textura, _posicao, _cor, _rotacao, _origem, _escala, SpriteEffects.None);
        }
    }
}
