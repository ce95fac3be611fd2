/*
 * Abstract base for particle emitters. It holds the game, camera, textures, position, particle
 * limits and an active flag, which derived emitters read in their own Update and Draw. The
 * constructor leaves every emitter inactive at the origin with nothing emitted yet.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace ZenmeVel.Particulas
{
    public abstract class Emissor
    {
        protected Game _game;

        protected Vector2 _posicao;

        protected List<Texture2D> _texturas;

        /// <summary>
        /// This field has no public setter and the constructor does not create it, so only derived
        /// classes assign it.
        /// </summary>
        protected List<ParticulaNova> _particulas;

        protected int _emissoesMinimas;

        protected int _emissoesMaximas;

        /// <summary>
        /// Particle cap for this emitter; a line emitter splits its own cap among its point
        /// emitters.
        /// </summary>
        protected int _limiteMaximoParticulas;

        protected Camera _camera;

        protected TipoEmissorNovo _tipo;

        protected bool _ativo;

        protected bool _isEmitiuParticulas;

        /// <summary>
        /// EmissorLinha reads this to decide whether its points are switched on at random or all
        /// together.
        /// </summary>
        protected SorteioVelocidadeParticulas _sorteioVelocidadeParticulas;

        public abstract void Update(GameTime gameTime);

        public abstract void Draw();

        /* Getters and setters for each property */

        public Vector2 Posicao { get { return _posicao; } set { _posicao = value; } }

        public List<Texture2D> Texturas { get { return _texturas; } set { _texturas = value; } }
        
        public List<ParticulaNova> Particulas { get { return _particulas; } }

        public int EmissoesMinimas { get { return _emissoesMinimas; } set { _emissoesMinimas = value; } }

        public int EmissoesMaximas { get { return _emissoesMaximas; } set { _emissoesMaximas = value; } }

        public int LimiteMaximoParticulas { get { return _limiteMaximoParticulas; } set { _limiteMaximoParticulas = value; } }

        public Camera Camera { get { return _camera; } }

        public bool Ativo { get { return _ativo; } set { _ativo = value; } }

        public bool IsEmitiuParticulas { get { return _isEmitiuParticulas; } }

        /// <summary>
        /// Construtor do emissor de partículas abstrato
        /// </summary>
        /// <param name="texturas"></param>
        public Emissor(Game game, Camera camera, List<Texture2D> texturas, TipoEmissorNovo tipo, SorteioVelocidadeParticulas sorteioVelocidadeParticulas)
        {
            _game = game;
            _camera = camera;
            _texturas = texturas;
            _posicao = Vector2.Zero;
            _tipo = tipo;
            _ativo = false;
            _sorteioVelocidadeParticulas = sorteioVelocidadeParticulas;
            _isEmitiuParticulas = false;
        }

        /// <summary>
        /// One unseeded Random shared by every emitter instance, independent of the seed given to
        /// Randomico.
        /// </summary>
        protected static Random rand = new Random();
    }
}
