/*
 * Plays a sprite-sheet animation whose frames sit side by side in one row of a texture, starting
 * from a fixed pixel position. Update advances the current frame from elapsed game time. Each Draw
 * overload cuts that frame's rectangle out of the texture and hands it to the camera's RenderDraw.
 * A non-looping animation stops on its last frame and reports Finalizada until Reset is assigned.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using ZenmeVel.TexturePacker;

namespace ZenmeVel.Sprites.Animacao
{
    public class Animacao
    {

        private Texture2D _textura;
        private TextureRegion _regiao;

        private int _framesPorSegundo;
        private float _tempoPorFrame;
        private float _tempoTotal;

        private Vector2 _tamanhoFrame;
        private int _frameAtual;
        /// <summary>
        /// Number of frames in the row; Update wraps or stops when the frame index reaches it.
        /// </summary>
        private int _tamanhoImagem;

        private Point _posicaoInicial;

        private bool _isLoop;
        /// <summary>
        /// Set by Update when a non-looping animation passes its last frame, which stops further
        /// advancing. Assigning Reset rewinds to frame 0, and assigning true to Reset clears this
        /// flag.
        /// </summary>
        private bool _isFim;

        public bool IsLoop { set { _isLoop = value; } }

        public Vector2 DimensaoFrame { get { return _tamanhoFrame; } }

        public int FrameAtual { get { return _frameAtual; } set { _frameAtual = value; } }

        public int FramesPorSegundo
        {
            get { return _framesPorSegundo; }
            // Recomputes the seconds per frame, e.g. 10 gives 0.1. A value of 0 gives an infinite
            // interval, so Update never advances.
            set { _framesPorSegundo = value; _tempoPorFrame = 1f / value; }
        }

        /// <summary>
        /// Propriadade que informa se a animação
        /// terminou
        /// </summary>
        public bool Finalizada { get { return _isFim; } }

        /// <summary>
        /// Propriedade para resetar a animação
        /// </summary>
        public bool Reset { set { _isFim = !value; _frameAtual = 0; } }

        /// <summary>
        /// Criar uma nova animação dada uma textura
        /// </summary>
        /// <param name="textura"></param>
        /// <param name="framesPorSegundo"></param>
        /// <param name="colunas"></param>
        /// <param name="larguraFrame"></param>
        /// <param name="alturaFrame"></param>
        public Animacao(Texture2D textura, int framesPorSegundo, int colunas, int larguraFrame, int alturaFrame, Point posicaoInicial)
        {
            // Frames are read left to right from posicaoInicial, each larguraFrame by alturaFrame;
            // _regiao stays unset in this constructor.
            _textura = textura;
            _framesPorSegundo = framesPorSegundo;
            _tempoPorFrame = 1f / framesPorSegundo;
            _tamanhoImagem = colunas;
            _tamanhoFrame = new Vector2(larguraFrame, alturaFrame);
            _frameAtual = 0;
            _isLoop = false;
            _posicaoInicial = posicaoInicial;
        }

        /// <summary>
        /// Criar uma nova animação dada um textura regino
        /// </summary>
        /// <param name="textura"></param>
        /// <param name="regiao"></param>
        /// <param name="framesPorSegundo"></param>
        /// <param name="colunas"></param>
        /// <param name="larguraFrame"></param>
        /// <param name="alturaFrame"></param>
        public Animacao(Texture2D textura, TextureRegion regiao, int framesPorSegundo, int colunas, int larguraFrame, int alturaFrame)
        {
            _regiao = regiao;
            _textura = textura;
            _framesPorSegundo = framesPorSegundo;
            _tempoPorFrame = 1f / framesPorSegundo;
            _tamanhoImagem = colunas;
            // Integer division splits the region's width evenly among the columns, e.g. a region
            // 128 pixels wide with 4 columns gives 32-pixel frames; remainder pixels are never
            // drawn.
            _tamanhoFrame = new Vector2(_regiao.Bounds.Width/colunas, _regiao.Bounds.Height);
            _frameAtual = 0;
            _isLoop = false;
            // The region's top-left corner becomes the first frame's origin, so frames are cut
            // relative to the region.
            _posicaoInicial = new Point(_regiao.Bounds.X, _regiao.Bounds.Y);
        }

        /// <summary>
        /// Método chamado para atualizar a animação
        /// </summary>
        /// <param name="gameTime"></param>
        public void Update(GameTime gameTime)
        {
            _tempoTotal += (float)(gameTime.ElapsedGameTime.TotalSeconds);
            // At most one frame advances per call, because the timer is zeroed rather than
            // reduced. At 10 frames per second, 0.12 s accumulated moves one frame and the extra
            // 0.02 s is dropped.
            if (_tempoTotal > _tempoPorFrame && !_isFim)
            {
                _frameAtual++;
                // Past the last index, a looping animation wraps to 0. Otherwise the index steps
                // back to the last frame, e.g. 3 with 4 columns, and the finished flag halts
                // Update.
                if (_frameAtual >= _tamanhoImagem)
                    if (_isLoop)
                        _frameAtual = 0;
                    else
                    {
                        _frameAtual--;
                        _isFim = true;
                    }

                _tempoTotal = 0f;
            }
        }

        /// <summary>
        /// Método para desenhar a animação em determinada posição sem rotação
        /// e sem cor
        /// </summary>
        /// <param name="posicao"></param>
        /// <param name="orientacao"></param>
        public void Draw(Vector2 posicao, SpriteEffects orientacao, Camera _camera)
        {
            // The source rectangle moves right one frame width per index: start X 0, width 32 and
            // frame 2 give X 64 at the start Y, with rotation 0 and a zero origin.
            _camera.RenderDraw(_textura, posicao, new Rectangle((int)(_posicaoInicial.X + _frameAtual * _tamanhoFrame.X), _posicaoInicial.Y,
                 (int)_tamanhoFrame.X, (int)_tamanhoFrame.Y), 0f, Vector2.Zero, orientacao);
        }

        public void Draw(Vector2 posicao, SpriteEffects orientacao, Camera _camera, Color cor)
        {
            _camera.RenderDraw(_textura, posicao, new Rectangle((int)(_posicaoInicial.X + _frameAtual * _tamanhoFrame.X), _posicaoInicial.Y,
              (int)_tamanhoFrame.X, (int)_tamanhoFrame.Y), cor, 0f, Vector2.Zero, orientacao);
        }

        public void Draw(Vector2 posicao, float rotacao, Vector2 origem, SpriteEffects orientacao, Camera _camera)
        {
            _camera.RenderDraw(_textura, posicao, new Rectangle((int)(_posicaoInicial.X + _frameAtual * _tamanhoFrame.X), _posicaoInicial.Y,
               (int)_tamanhoFrame.X, (int)_tamanhoFrame.Y), rotacao, origem, orientacao);
        }

        public void Draw(Vector2 posicao, float rotacao, Vector2 origem, Color cor, SpriteEffects orientacao, Camera _camera)
        {
            _camera.RenderDraw(_textura, posicao, new Rectangle((int)(_posicaoInicial.X + _frameAtual * _tamanhoFrame.X), _posicaoInicial.Y,
               (int)_tamanhoFrame.X, (int)_tamanhoFrame.Y), cor, rotacao, origem, orientacao);
        }

        /// <summary>
        /// The only overload that passes a scale; its rotation is fixed at 0.
        /// </summary>
        public void Draw(Vector2 posicao, Vector2 origem, float escala, Color cor, SpriteEffects orientacao, Camera _camera)
        {
            _camera.RenderDraw(_textura, posicao, new Rectangle((int)(_posicaoInicial.X + _frameAtual * _tamanhoFrame.X), _posicaoInicial.Y,
              (int)_tamanhoFrame.X, (int)_tamanhoFrame.Y), cor, 0, origem, escala, orientacao);
        }


    }
}
