/*
 * Holds the data of one drawable object whose image comes from one of three sources: a whole
 * Texture2D, a TextureRegion of a packed texture, or an animation manager. It also stores the
 * position, origin, angle, scale, color, orientation, velocity, weight and the camera it belongs
 * to. The constructors differ in which source they take and which of these they fill in. Anything
 * they skip keeps its field default. CorpoRect derives a bounding rectangle from whichever source
 * is set. No drawing or updating happens in this class.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using ZenmeVel.Sprites.Animacao;
using ZenmeVel.TexturePacker;

namespace ZenmeVel.Sprites
{
    public class Sprite
    {
        private Texture2D _textura;
        private TextureRegion _texturaRegiao;

        public int PixelsPorMetro = 64;

        private Vector2 _posicao = Vector2.Zero;
        private Vector2 _origem = Vector2.Zero;
        /// <summary>
        /// Public field that this class only stores.
        /// </summary>
        public Vector2 Velocidade = Vector2.Zero;

        public Texture2D Textura
        {
            get { return _textura; }
            set { _textura = value; }
        }

        public TextureRegion TexturaRegiao
        {
            get { return _texturaRegiao; }
            set { _texturaRegiao = value; }
        }

        public Vector2 Posicao
        {
            get { return _posicao; }
            set { _posicao = value; }
        }

        public Vector2 Origem
        {
            get { return _origem; }
            set { _origem = value; }
        }

        public float Peso
        {
            get { return _peso; }
            set { _peso = value; }
        }

        public float Angulo
        {
            get { return _angulo; }
            set { _angulo = value; }
        }

        public float Escala
        {
            get { return _escala; }
            set { _escala = value; }
        }

        public Color Cor
        {
            get { return _cor; }
            set { _cor = value; }
        }

        public GerenciadorDeAnimacao Animacoes
        {
            get { return _animacoes; }
            set { _animacoes = value; }
        }

        public SpriteEffects Orientacao
        {
            get { return _orientacao; }
            set { _orientacao = value; }
        }

        private float _angulo;
        /// <summary>
        /// Stays 0 unless set by a constructor that takes escala or through the Escala property.
        /// </summary>
        private float _escala;
        private float _peso;
        private GerenciadorDeAnimacao _animacoes;

        /// <summary>
        /// Covers the full size starting at (0, 0). In the region constructors it takes only the
        /// region's width and height, not its Bounds position.
        /// </summary>
        private Rectangle _sourceRectangle;
        /// <summary>
        /// Defaults to white, so constructors without a color argument use white.
        /// </summary>
        private Color _cor = Color.White;

        public Rectangle CorpoRect
        {
            get
            {
                if (_animacoes != null)
                {
                    // The animation takes priority: the rectangle uses the current animation's
                    // frame size. For example, a position of (10.7, 5.2) with a 32x16 frame gives
                    // (10, 5, 32, 16), because the coordinates are truncated.
                    return new Rectangle((int)_posicao.X, (int)_posicao.Y, (int)_animacoes.animacoes[_animacoes.animacaoAtual].DimensaoFrame.X, (int)_animacoes.animacoes[_animacoes.animacaoAtual].DimensaoFrame.Y);
                }
                else if (TexturaRegiao == null)
                {
                    // Used when there is neither an animation nor a region. If no texture was set
                    // either, as after the parameterless constructor, this throws.
                    return new Rectangle((int)_posicao.X, (int)_posicao.Y, _textura.Width, _textura.Height);
                }
                else
                {
                    // The rectangle is anchored at Posicao itself, because the origin is not
                    // subtracted here.
                    return new Rectangle((int)_posicao.X, (int)_posicao.Y, TexturaRegiao.Bounds.Width, TexturaRegiao.Bounds.Height);
                }
            }
        }

        /// <summary>
        /// Copied from camera.FatorEscalaPosicao only by the constructors that take a position, and
        /// those dereference the camera. The others leave it at zero.
        /// </summary>
        private Vector2 _fatorDivisao = Vector2.Zero;

        private Camera _camera;
        public Camera camera
        {
            get { return _camera; }
            set { _camera = value; }
        }
        private SpriteEffects _orientacao = SpriteEffects.None;

        /// <summary>
        /// Only the position is set. CorpoRect throws until a texture, a region or an animation is
        /// assigned.
        /// </summary>
        public Sprite()
        {
            _posicao = Vector2.Zero;
        }

        public Sprite(Texture2D textura, Camera camera)
        {
            _textura = textura;
            _posicao = Vector2.Zero;
            // Centered origin using integer division, so a 33-by-17 texture gets (16, 8).
            _origem = new Vector2(textura.Width / 2, textura.Height / 2);
            _sourceRectangle = new Rectangle(0, 0, textura.Width, textura.Height);
            _camera = camera;
        }

        public Sprite(Texture2D textura, Vector2 posicao, Camera camera)
        {
            _textura = textura;
            _posicao = posicao;
            _origem = new Vector2(textura.Width / 2, textura.Height / 2);
            _sourceRectangle = new Rectangle(0, 0, textura.Width, textura.Height);
            _camera = camera;
            _fatorDivisao = camera.FatorEscalaPosicao;
        }

        public Sprite(Texture2D textura, Vector2 posicao, Vector2 origem, Camera camera)
        {
            _textura = textura;
            _posicao = posicao;
            _origem = origem;
            _sourceRectangle = new Rectangle(0, 0, textura.Width, textura.Height);
            _camera = camera;
            _fatorDivisao = camera.FatorEscalaPosicao;
        }

        /// <summary>
        /// The animation constructor sets no origin, source rectangle or _fatorDivisao. Size comes
        /// from the animation frames through CorpoRect.
        /// </summary>
        public Sprite(GerenciadorDeAnimacao animacoes, Vector2 posicao, float peso, Camera camera)
        {
            _posicao = posicao;
            _animacoes = animacoes;
            _peso = peso;
            _camera = camera;
        }

        /// <summary>
        /// Like the other constructors that take a position, this reads the camera and needs it to
        /// be non-null.
        /// </summary>
        public Sprite(Texture2D textura, Vector2 posicao, float angulo, float escala, Color cor, Camera camera)
        {
            _textura = textura;
            _posicao = posicao;
            _angulo = angulo;
            _escala = escala;
            _cor = cor;
            _origem = new Vector2(textura.Width / 2, textura.Height / 2);
            _sourceRectangle = new Rectangle(0, 0, textura.Width, textura.Height);
            _fatorDivisao = camera.FatorEscalaPosicao;
            _camera = camera;
        }

        public Sprite(TextureRegion textura, Camera camera)
        {
            _texturaRegiao = textura;
            _posicao = Vector2.Zero;
            // Uses only the region's Bounds size. The region's own origin properties are not used.
            _origem = new Vector2(textura.Bounds.Width / 2, textura.Bounds.Height / 2);
            _sourceRectangle = new Rectangle(0, 0, textura.Bounds.Width, textura.Bounds.Height);
            _camera = camera;
        }

        public Sprite(TextureRegion textura, Vector2 posicao, Camera camera)
        {
            _texturaRegiao = textura;
            _posicao = posicao;
            _origem = new Vector2(textura.Bounds.Width / 2, textura.Bounds.Height / 2);
            _sourceRectangle = new Rectangle(0, 0, textura.Bounds.Width, textura.Bounds.Height);
            _camera = camera;
            _fatorDivisao = camera.FatorEscalaPosicao;
        }

        public Sprite(TextureRegion textura, Vector2 posicao, Vector2 origem, Camera camera)
        {
            _texturaRegiao = textura;
            _posicao = posicao;
            _origem = origem;
            _sourceRectangle = new Rectangle(0, 0, textura.Bounds.Width, textura.Bounds.Height);
            _camera = camera;
            _fatorDivisao = camera.FatorEscalaPosicao;
        }

        public Sprite(TextureRegion textura, Vector2 posicao, float angulo, float escala, Color cor, Camera camera)
        {
            _texturaRegiao = textura;
            _posicao = posicao;
            _angulo = angulo;
            _escala = escala;
            _cor = cor;
            _origem = new Vector2(textura.Bounds.Width / 2, textura.Bounds.Height / 2);
            _sourceRectangle = new Rectangle(0, 0, textura.Bounds.Width, textura.Bounds.Height);
            _fatorDivisao = camera.FatorEscalaPosicao;
            _camera = camera;
        }
    }
}
