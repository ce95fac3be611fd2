/*
 * Positions, zooms and bounds a 2D view over MonoGame's SpriteBatch, and draws sprites and text
 * through it. The constructor turns three resolutions into scale factors that carry base-texture
 * and base-position coordinates into window pixels. Every draw call scales its position the same
 * way, adds the offset and draws with the texture factor. RenderBegin must come before the draw
 * calls: it opens the batch with the current matrix and rebuilds the visible rectangle that
 * culling tests against, and RenderEnd closes it. The position and zoom setters re-run validation
 * against the optional bounds, and Update, MoverPara and OlharPara steer the view toward a target
 * point.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using ZenmeVel.TexturePacker;


namespace ZenmeVel
{
    public class Camera
    {
        #region Variaveis
        /// <summary>
        /// Top-left of the view in window-pixel units; PosicaoCentro and the culling rectangle are
        /// derived from it.
        /// </summary>
        Vector2 _posicao = Vector2.Zero;
        /// <summary>
        /// Added to every draw and string position after scaling; set only by the constructor.
        /// </summary>
        Vector2 _offset = Vector2.Zero;
        /// <summary>
        /// Half the viewport size, fixed at construction; Transform scales around this point, so
        /// zoom pivots on the screen center.
        /// </summary>
        Vector2 _origem = Vector2.Zero;
        /// <summary>
        /// Window resolution divided by base texture resolution, used as the sprite draw scale; a
        /// 1920x1080 window over a 960x540 base gives (2,2).
        /// </summary>
        Vector2 _escala = Vector2.One;
        /// <summary>
        /// Window resolution divided by base position resolution; multiplies every draw position
        /// and the position part of Limites.
        /// </summary>
        Vector2 _escalaPosicao = Vector2.One;
        Vector2 _escalaDimensao = Vector2.One;
        /// <summary>
        /// Kept by ValidarZoom between the larger per-axis minimum and 1 whenever bounds exist.
        /// </summary>
        float zoom = 1f;
        float _velocidadeZoom = 0.01f;
        GraphicsDeviceManager _graphics;
        SpriteBatch _render;
        Vector2 _resolucaoBaseTextura;
        Vector2 _resolucaoBasePosicao;
        Vector2 _resolucao;
        /// <summary>
        /// Set by ValidarPosicao when the last validation had to clamp.
        /// </summary>
        bool _posicaoLimite = false;
        float minZoom;
        /// <summary>
        /// Viewport width over bounds width, recomputed whenever bounds are assigned; its pair
        /// below does the same for height.
        /// </summary>
        float _minZoomX;
        float _minZoomY;
        float _rotacao;
        /// <summary>
        /// Bounds in window pixels after the Limites setter scales them; null turns off position
        /// clamping and zoom validation.
        /// </summary>
        Rectangle? _limites = null;

        /// <summary>
        /// Cached matrix, refreshed only by reading Transform or calling UpdateTransform;
        /// MundoParaTela and TelaParaMundo read this cache.
        /// </summary>
        public Matrix _transform;
        Viewport _viewport;
        ModoCamera _modo;
        /// <summary>
        /// When true, ValidarPosicao leaves the position unclamped.
        /// </summary>
        public bool CameraSecundaria;
        public bool DesativarZoom;
        public bool DesativarMovimento;
        bool isMapa;
        #endregion

        #region Propriedades Extras
        public bool _flagAnularMoverPara;
        public bool _flagAnularControlarMovimento_Automatico;
        public bool _flagAnularMovimentoAutomaticoPosZoom;
        /// <summary>
        /// Screen-space follow box of 120 by 360 pixels; the constructor centers it and Update
        /// slides it horizontally with the target's facing.
        /// </summary>
        public Rectangle quadranteDelimitador = new Rectangle(0, 0, 120, 360);
        Vector2 posicaoNaTela = Vector2.Zero;
        Vector2 _posicaoTempMover;
        /// <summary>
        /// Level size in base texture units, read by OlharPara for clamping; it stays zero until a
        /// caller sets it.
        /// </summary>
        public Vector2 DimensaoLevel;
        Vector2 posicaoOlhar = Vector2.Zero;
        Vector2 PosicaoDiferencaMover = Vector2.Zero;
        Vector2 posicaoAnterior = Vector2.Zero;
        /// <summary>
        /// Visible rectangle in window pixels, rebuilt by RenderBegin and tested by
        /// VerificarSeRenderiza.
        /// </summary>
        Rectangle corpoCamera;
        /// <summary>
        /// Scratch rectangle overwritten on each VerificarSeRenderiza call.
        /// </summary>
        Rectangle corpoObjeto;
        /// <summary>
        /// Wider rectangle rebuilt by RenderBegin that ignores zoom, exposed for callers.
        /// </summary>
        public Rectangle corpoCameraAtiva;
        public float fatorEscalaFundo = 1.6f;
        #endregion

        #region Get Sets Publicos
        public GraphicsDeviceManager Graphics
        {
            get { return _graphics; }
        }
        public Vector2 ResolucaoBaseTextura
        {
            get { return _resolucaoBaseTextura; }
        }
        public Vector2 ResolucaoJanela
        {
            get { return _resolucao; }
        }
        public Vector2 DimensaoCena
        {
            // With null bounds, GetValueOrDefault yields an empty rectangle, so this returns
            // (0,0).
            get { Rectangle limites = _limites.GetValueOrDefault(); return new Vector2(limites.Width, limites.Height); }
        }
        public SpriteBatch Render
        {
            get
            {
                return _render;
            }
        }
        /// <summary>
        /// Posição do centro da camera
        /// </summary>
        public Vector2 PosicaoCentro
        {
            // Position (100,50) with an 800x480 window gives a center of (500,290).
            get { return new Vector2(_posicao.X + this.ResolucaoJanela.X / 2, _posicao.Y + this.ResolucaoJanela.Y / 2); }
        }
        /// <summary>
        /// Posição da camera
        /// </summary>
        public Vector2 Posicao
        {
            get
            {
                return _posicao;
            }
            set
            {
                // Unlike the X and Y setters, this setter truncates both components to whole
                // pixels before validating.
                _posicao.X = (int)value.X;
                _posicao.Y = (int)value.Y;
                // Map mode clamps the zoomed visible area; otherwise the unzoomed window is
                // clamped against the bounds.
                if (isMapa)
                {
                    ValidarPosicaoNoMapa();
                    return;
                }
                else
                {
                    ValidarPosicao();
                }
            }
        }
        /// <summary>
        /// Origem da camera (Centro da Camera)
        /// </summary>
        public Vector2 Origem
        {
            get
            {
                return _origem;
            }
        }
        /// <summary>
        /// Posição X da camera
        /// </summary>
        public float X
        {
            get
            {
                return _posicao.X;
            }
            set
            {
                _posicao.X = value;
                if (isMapa)
                {
                    ValidarPosicaoNoMapa();
                    return;
                }
                else
                {
                    ValidarPosicao();
                }
            }
        }
        /// <summary>
        /// Posição Y da camera
        /// </summary>
        public float Y
        {
            get
            {
                return _posicao.Y;
            }
            set
            {
                _posicao.Y = value;
                if (isMapa)
                {
                    ValidarPosicaoNoMapa();
                    return;
                }
                else
                {
                    ValidarPosicao();
                }
            }
        }
        /// <summary>
        /// Diz se a cera bateu no limite
        /// </summary>
        public bool PosicaoLimite
        {
            get
            {
                return _posicaoLimite;
            }
        }
        /// <summary>
        /// Zoom da camera - Com validação - Não menor que o Zoom minimo Ou Maior que 1 (DEFAULT)
        /// </summary>
        public float Zoom
        {
            get
            {
                return zoom;
            }
            set
            {
                zoom = value;
                // Validation clamps the assigned value, so reading Zoom back can differ from what
                // was set.
                ValidarZoom();
                if (isMapa)
                {
                    this.ValidarPosicaoNoMapa();
                }
            }
        }
        /// <summary>
        /// Zoom reverso
        /// </summary>
        public float ZoomReverso
        {
            get
            {
                return 1f / zoom;
            }
        }
        /// <summary>
        /// Diz se o zoom atingiu a menor escala (menor que 0 = nao permitido)
        /// </summary>
        public bool ZoomLimite
        {
            // True once zoom reaches or falls below either per-axis minimum, meaning the bounds
            // already fill that axis.
            get{if (this.Zoom <= _minZoomX || this.Zoom <= _minZoomY)return true; return false;}
        }
        /// <summary>
        /// Zoom minimo com base no limits&RESOLUÇÃO da camera (MAIOR nÚMERO ENTRE A LARGURA E ALTURA)
        /// </summary>
        public float ZoomMinimo
        {
            // The larger ratio keeps the bounds covering the viewport on both axes; viewport
            // 800x480 with bounds 1600x1200 gives 0.5 and 0.4, so 0.5.
            get { return MathHelper.Max(_minZoomX, _minZoomY); }
        }
        /// <summary>
        /// Velocidade do zoom com setas (UTILIZAR SOMA OU SUB COM O VALOR LIVREMENTE)
        /// </summary>
        public float VelocidadeZoom
        {
            get { return _velocidadeZoom; }
            set { _velocidadeZoom = value; }
        }
        /// <summary>
        /// Rotação da camera
        /// </summary>
        public float Rotacao
        {
            get
            {
                return _rotacao;
            }
            set
            {
                _rotacao = value;
            }
        }
        /// <summary>
        /// Limites da camera por retango
        /// </summary>
        public Rectangle? Limites
        {
            get
            {
                return _limites;
            }
            set
            {
                _limites = value;
                if (_limites.HasValue)
                {
                    // The rectangle's position is scaled by the position factor and its size by
                    // the texture factor, converting it to window pixels. (10,0,1000,500) with
                    // both factors at 2 becomes (20,0,2000,1000), and an 800x480 viewport then
                    // gives minimums of 0.4 and 0.48. Assigning null keeps the previous minimums.
                    _limites = new Rectangle((int)(_limites.Value.X * this.FatorEscalaPosicao.X), (int)(_limites.Value.Y * this.FatorEscalaPosicao.Y), (int)(_limites.Value.Width * this.FatorEscalaTextura.X), (int)(_limites.Value.Height * this.FatorEscalaTextura.Y));
                    _minZoomX = (float)_viewport.Width / _limites.Value.Width;
                    _minZoomY = (float)_viewport.Height / _limites.Value.Height;
                }
            }
        }
        /// <summary>
        /// Fator escala posicação da camera (RESOLUÇÃOBASETEXTURA/RESOLUÇÃOJANELA ou RESOLUÇÃOJANELA/RESOLUÇÃOBASETEXTURA - para voltar)
        /// </summary>
        public Vector2 FatorEscalaPosicao
        {
            get
            {
                return _escalaPosicao;
            }
        }
        /// <summary>
        /// Fator escala da textura na tela (RESOLUÇÃOJANELA/RESOLUÇÃOBASETEXTURA ou RESOLUÇÃOBASETEXTURA/RESOLUÇÃOJANELA - para voltar)
        /// </summary>
        public Vector2 FatorEscalaTextura
        {
            get
            {
                return _escala;
            }
        }
        public Vector2 FatorEscalaTexturaReversa
        {
            // Component-wise inverse, converting window-pixel sizes back to base texture units.
            get { return Vector2.One / _escala; }
        }
        public Vector2 FatorTextura
        {
            get
            {
                return _escalaDimensao;
            }
        }
        public Vector2 FatorTexturaReverso
        {
            get { return Vector2.One / _escalaDimensao; }
        }
        /// <summary>
        /// Offset da camera
        /// </summary>
        public Vector2 Offset
        {
            get { return _offset; }
        }
        /// <summary>
        /// Matrix de transformação
        /// </summary>
        public Matrix Transform
        {
            get
            {
                // Translates by minus the position, moves the origin to zero, scales, then moves
                // it back. With zoom 0.5, origin (400,240) and position zero, world (0,0) maps to
                // (-400,-240), then (-200,-120), then (200,120). Reading this property also
                // overwrites the cached _transform.
                return _transform = Matrix.CreateTranslation(new Vector3(-_posicao.X, -_posicao.Y, 0)) *
                                    Matrix.CreateTranslation(new Vector3(-_origem, 0)) *
                                    Matrix.CreateScale(Zoom, Zoom, 1) *
                                    Matrix.CreateTranslation(new Vector3(_origem, 0));
            }
        }
        #endregion

        #region Construtor
        /// <summary>
        /// Construtor Camera
        /// </summary>
        /// <param name="graphics"></param>
        /// <param name="render"></param>
        /// <param name="modo"></param>
        public Camera(Vector2 resolucao, Vector2 resolucaoBaseTextura, Vector2 resolucaoBasePosicao, GraphicsDeviceManager graphics, SpriteBatch render, ModoCamera modo, Vector2 offset)
		{
            // The viewport is read once here, so _origem stays at the size the device had at
            // construction.
            _viewport = graphics.GraphicsDevice.Viewport;
            _graphics = graphics;
            _offset = offset;
            _resolucaoBaseTextura = resolucaoBaseTextura;
            _resolucaoBasePosicao = resolucaoBasePosicao;
            _resolucao = resolucao;
            // Window 1280x720 over a 640x360 texture base and a 320x180 position base gives
            // texture scale 2, position scale 4 and dimension factor 2.
            _escala = _resolucao / _resolucaoBaseTextura;
            _escalaPosicao = _resolucao / _resolucaoBasePosicao;
            _escalaDimensao = _resolucaoBasePosicao / _resolucaoBaseTextura;
            _rotacao = 0f;
            _origem = new Vector2(_viewport.Width / 2, _viewport.Height / 2);
            // Default bounds equal the window resolution, so position starts clamped to one
            // screen.
            _limites = new Rectangle(0, 0, (int)resolucao.X, (int)resolucao.Y);
            _render = render;
            // At this point both per-axis minimums are still zero, so validation only caps the
            // zoom at 1.
            this.Zoom = 1f;
            // Runs ValidarPosicao against the default bounds; X zero hits the left edge and sets
            // the limit flag.
            this.Posicao = Vector2.Zero;
            _modo = modo;
            _minZoomX = (float)_viewport.Width / _limites.Value.Width;
            _minZoomY = (float)_viewport.Height / _limites.Value.Height;
            // Centers the 120x360 box; an 800x480 window places it at (340,60).
            quadranteDelimitador.X = (int)(this.ResolucaoJanela.X / 2f - 60f);
            quadranteDelimitador.Y = (int)(this.ResolucaoJanela.Y / 2f - 180f);
        }
        #endregion

        #region Reset
        /// <summary>
        /// Reseta tudo
        /// </summary>
        public void Reset()
        {
            // Zoom is reset while the old bounds still exist, so the clamp uses them before the
            // bounds are cleared below.
            this.Zoom = 1f;
            _rotacao = 0f;
            _posicao = Vector2.Zero;
            _escala = _resolucao / _resolucaoBaseTextura;
            // With bounds cleared, position and zoom validation do nothing until Limites is
            // assigned again.
            _limites = null;
            this.UpdateTransform();
        }
        /// <summary>
        /// Ativa zoom automatico minimo
        /// </summary>
        public void AtivarZoomMinimo()
        {
            // Assigns ZoomMinimo through the setter, which still caps the result at 1.
            Zoom = MathHelper.Max(_minZoomX, _minZoomY);
        }
        #endregion

        #region Validar
        /// <summary>
        /// Verifica se o mapa passou os limites e trata isso
        /// </summary>
        public void ValidarPosicaoNoMapa()
        {
            if (_limites.HasValue)
            {
                // Inverting the matrix maps screen (0,0) to the world point at the visible
                // top-left, which equals position plus origin minus origin divided by zoom.
                Vector2 cantoVisivel = Vector2.Transform(Vector2.Zero, Matrix.Invert(this.Transform));
                // The visible world size grows as zoom shrinks; this reads the live viewport
                // rather than the stored one.
                Vector2 tamanhoVisivel = new Vector2(_graphics.GraphicsDevice.Viewport.Width, _graphics.GraphicsDevice.Viewport.Height) / zoom;
                Vector2 limiteMinimo = new Vector2(_limites.Value.Left, _limites.Value.Top);
                Vector2 limiteMaximo = new Vector2(_limites.Value.Right, _limites.Value.Bottom);
                // Clamping the visible corner and then adding back its gap to the position moves
                // the position by the same amount. With zoom 0.5 and origin (400,240), position
                // (0,0) has its corner at (-400,-240); bounds (0,0,2000,1000) clamp the corner to
                // (0,0), so the position becomes (400,240).
                Vector2 deslocamento = _posicao - cantoVisivel;
                _posicao = Vector2.Clamp(cantoVisivel, limiteMinimo, limiteMaximo - tamanhoVisivel) + deslocamento;
            }
        }
        /// <summary>
        /// Verifica se a camera passou os limites e trata isso
        /// </summary>
        public void ValidarPosicao()
        {
            if (_limites.HasValue && CameraSecundaria == false)
            {
                // Cleared on every call, so the flag reflects only this validation.
                _posicaoLimite = false;
                // X is held between the left edge and the right edge minus the full window width;
                // zoom is not considered here.
                if (_posicao.X <= _limites.Value.X)
                {
                    _posicao.X = _limites.Value.X;
                    _posicaoLimite = true;
                }
                else
                {
                    if (_posicao.X >= _limites.Value.X + _limites.Value.Width - this.ResolucaoJanela.X)
                    {
                        _posicao.X = _limites.Value.X + _limites.Value.Width - this.ResolucaoJanela.X;
                        _posicaoLimite = true;
                    }
                }
                // Y is capped at the bottom edge minus the window height; bounds height 1000 with
                // a 480 window caps Y at 520.
                if (_posicao.Y >= _limites.Value.Y + _limites.Value.Height - this.ResolucaoJanela.Y)
                {
                    _posicao.Y = _limites.Value.Y + _limites.Value.Height - this.ResolucaoJanela.Y;
                    _posicaoLimite = true; 
                }
            }
        }
        /// <summary>
        /// Verifica se o zoom atigiu o maximo de zoom possivel formal (NUNCA MAIOR QUE 1)
        /// </summary>
        public void ValidarZoom()
        {
            if (_limites.HasValue)
            {
                // Raises the zoom to the larger minimum, then caps it at 1. If the bounds are
                // smaller than the viewport the minimum exceeds 1 and the cap wins, so zoom
                // becomes 1.
                zoom = MathHelper.Max(Zoom, MathHelper.Max(_minZoomX, _minZoomY));
                if (zoom > 1f)
                {
                    zoom = 1f;
                }
            }
        }
        #endregion

        #region Update Transform
        /// <summary>
        /// Atualizar matrix de transformação da camera
        /// </summary>
        public void UpdateTransform()
        {
            // Same composition as the Transform getter; call it after changing position or zoom so
            // the screen and world conversions use the current matrix.
            _transform = Matrix.CreateTranslation(new Vector3(-_posicao.X, -_posicao.Y, 0)) *
                        Matrix.CreateTranslation(new Vector3(-_origem, 0)) *
                        Matrix.CreateScale(Zoom, Zoom, 1) *
                        Matrix.CreateTranslation(new Vector3(_origem, 0));
        }
        #endregion

        #region Update
        /// <summary>
        /// Anular movimentos da camera pro algum aniumação
        /// </summary>
        public void AnularMovimentos()
        {
            // These public flags stay set until a caller clears them; MoverPara checks the second
            // one.
            this._flagAnularControlarMovimento_Automatico = true;
            this._flagAnularMoverPara = true;
            this._flagAnularMovimentoAutomaticoPosZoom = true;
        }
        public void Update(Vector2 ponto, SpriteEffects direcao, float delta, int velocidade)
        {
            // Uses the cached matrix, so the result reflects the last refresh of Transform or
            // UpdateTransform.
            posicaoNaTela = this.MundoParaTela(ponto);
            // A target facing flipped that passes the box's left edge moves the box toward the
            // right side, and the opposite case moves it left. An 800-pixel window gives X of 473
            // or 206.
            if (posicaoNaTela.X < quadranteDelimitador.Left & direcao == SpriteEffects.FlipHorizontally)
            {
                quadranteDelimitador.X = (int)(this.ResolucaoJanela.X * 4 / 6 - 60f);
            }
            else
            {
                if (posicaoNaTela.X + 60f > quadranteDelimitador.Right & direcao == SpriteEffects.None)
                {
                    quadranteDelimitador.X = (int)(this.ResolucaoJanela.X / 3 - 60f);
                }
            }
            // Starts from the world point under the box center, then pushes it by however far the
            // target, treated as 60 pixels wide and tall, overruns the box. A box left of 340 and
            // a target at 300 moves it 40 pixels left.
            posicaoOlhar = TelaParaMundo(new Vector2(quadranteDelimitador.Center.X, quadranteDelimitador.Center.Y));
            if (posicaoNaTela.X < quadranteDelimitador.Left)
            {
                posicaoOlhar.X -= quadranteDelimitador.Left - posicaoNaTela.X;
            }
            else
            {
                if (posicaoNaTela.X + 60f > quadranteDelimitador.Right)
                {
                    posicaoOlhar.X += posicaoNaTela.X + 60f - quadranteDelimitador.Right;
                }
            }
            if (posicaoNaTela.Y < quadranteDelimitador.Top)
            {
                posicaoOlhar.Y -= quadranteDelimitador.Top - posicaoNaTela.Y;
                // Returning after a top overrun skips the bottom check.
                return;
            }
            if (posicaoNaTela.Y + 60f > quadranteDelimitador.Bottom)
            {
                posicaoOlhar.Y += posicaoNaTela.Y + 60f - quadranteDelimitador.Bottom; 
            }
        }

        /// <summary>
        /// Retorna a diferenca de movimento da moverPara
        /// </summary>
        public Vector2 DiferencaMoverPara
        {
            get { return PosicaoDiferencaMover; }
        }

        /// <summary>
        /// Mover a camera para uma posição
        /// </summary>
        /// <param name="ponto"></param>
        /// <param name="delta"></param>
        /// <param name="velocidade"></param>
        public void MoverPara(Point ponto,float delta, int velocidade)
        {
            if (!_flagAnularMoverPara)
            {
                _posicaoTempMover = _posicao;
                // Scales the target to window pixels and subtracts the box center, so the target
                // lands at the box center on screen.
                _posicaoTempMover.X = (int)(ponto.X * FatorEscalaPosicao.X) - quadranteDelimitador.Center.X;
                _posicaoTempMover.Y = (int)(ponto.Y * FatorEscalaPosicao.Y)- quadranteDelimitador.Center.Y;
                // Stored before the move, so DiferencaMoverPara reports the full remaining gap
                // rather than the step taken.
                PosicaoDiferencaMover = _posicaoTempMover - this.Posicao;
                // Moves a fraction delta times velocidade of the gap each call, easing in. A gap
                // of 100 with 0.016 and 5 moves 8 pixels. A factor of 1 lands exactly and above 1
                // overshoots; the setter then truncates and validates.
                this.Posicao += PosicaoDiferencaMover * (delta * velocidade);
            }
        }
        /// <summary>
        /// Focar a camera em um ponto
        /// </summary>
        /// <param name="ponto"></param>
        /// <param name="desativaLimites"></param>
        public Vector2 OlharPara(Point ponto,bool desativaLimites = false)
        {
            Vector2 posicao = _posicao;
            // Centers the point in base texture units. Point (100,200) with a 320x180 base gives
            // (-60,110).
            posicao.X = ponto.X-(ResolucaoBaseTextura.X/2);
            posicao.Y = ponto.Y-(ResolucaoBaseTextura.Y/2);

            // Each axis clamps to zero first and then to the level's far edge, so a level smaller
            // than the view ends on the second clamp. In the example X becomes 0 and Y stays 110
            // with a 1000x500 level.
            if (posicao.X <= 0 & !desativaLimites)
            {
                posicao.X = 0;
            }
            if (posicao.X + ResolucaoBaseTextura.X >=  DimensaoLevel.X & !desativaLimites)
            {
                posicao.X = DimensaoLevel.X - ResolucaoBaseTextura.X;
            }
            if (posicao.Y <= 0 & !desativaLimites)
            {
                posicao.Y = 0;
            }
            if (posicao.Y + ResolucaoBaseTextura.Y >= DimensaoLevel.Y & !desativaLimites)
            {
                posicao.Y = DimensaoLevel.Y - ResolucaoBaseTextura.Y;
            }
            // The new position is scaled to window pixels and still passes the setter's clamp; the
            // return is the actual movement in window pixels.
            posicaoAnterior = Posicao;
            Posicao = posicao * FatorEscalaPosicao;
            return Posicao-posicaoAnterior;
        }
        /// <summary>
        /// Transforma uma posição do mundo em posição da tela
        /// </summary>
        /// <param name="mundoPosicao">Posicao no mundo</param>
        /// <returns></returns>
        public Vector2 MundoParaTela(Vector2 mundoPosicao)
        {
            // Reads the cached _transform, not the Transform property.
            return Vector2.Transform(mundoPosicao, _transform);
        }
        /// <summary>
        /// Transforma uma posicao da tela em posicao no mundo
        /// </summary>
        /// <param name="telaPosicao">Posicao na tela</param>
        /// <returns></returns>
        public Vector2 TelaParaMundo(Vector2 telaPosicao)
        {
             // Inverts the cached matrix and divides by the position factor, giving the result in
             // base-position units.
             return Vector2.Transform(telaPosicao, Matrix.Invert(_transform))/ FatorEscalaPosicao;
        }
        public Vector2 Transformar(Vector2 posicao)
        {
            // Camera-relative position scaled by the texture factor, ignoring zoom. Point (150,80)
            // with the camera at (100,50) and scale 2 gives (100,60).
            return new Vector2(posicao.X - _posicao.X, posicao.Y - _posicao.Y) * _escala;
        }
        #endregion Update

        //Verifica se um Objeto vai ser renderizado na tela
        public bool VerificarSeRenderiza(int x,int y,int largura,int altura)
        {
            // Compares against the rectangle built by the last RenderBegin, so culling is only
            // current after that call.
            corpoObjeto.X = x;
            corpoObjeto.Y = y;
            corpoObjeto.Width = largura;
            corpoObjeto.Height = altura;
            if (corpoCamera.Intersects(corpoObjeto))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Inicia renderização
        /// </summary>
        /// <param name="shader"></param>
        /// <param name="samplerState"></param>
        public void RenderBegin(Effect shader = null, SamplerState samplerState = null)
        {
            // Defaults to linear filtering with clamped addressing; Deferred sorting draws in call
            // order.
            if (samplerState == null){ samplerState = SamplerState.LinearClamp; }
            // Passing the Transform property refreshes the cached matrix here as well.
            _render.Begin(SpriteSortMode.Deferred, null, samplerState, null, null, shader, this.Transform);

            // The same visible top-left as in ValidarPosicaoNoMapa, sized to the window divided by
            // zoom. The extra 32 pixels widen the rectangle to the right and bottom only. Position
            // zero, origin (400,240) and zoom 0.5 give X -400 and width 1632.
            corpoCamera.X = (int)(Posicao.X + _origem.X - _origem.X / Zoom);
            corpoCamera.Y = (int)(Posicao.Y + _origem.Y - _origem.Y / Zoom);
            corpoCamera.Width = (int)(ResolucaoJanela.X / Zoom) + 32;
            corpoCamera.Height = (int)(ResolucaoJanela.Y / Zoom) + 32;

            // Starts 100 pixels up and left of position minus half the window, is 64 pixels larger
            // than the window and ignores zoom.
            corpoCameraAtiva.X = (int)(Posicao.X - 100 - ResolucaoJanela.X / 2);
            corpoCameraAtiva.Y = (int)(Posicao.Y - 100 - ResolucaoJanela.Y / 2);
            corpoCameraAtiva.Width = (int)ResolucaoJanela.X + 64;
            corpoCameraAtiva.Height = (int)ResolucaoJanela.Y + 64;
        }
        /// <summary>
        /// Render String
        /// </summary>
        /// <param name="fonte"></param>
        /// <param name="texto"></param>
        /// <param name="posicao"></param>
        /// <param name="cor"></param>
        public void RenderString(SpriteFont fonte,string texto,Vector2 posicao,Color cor)
        {
            // Text is scaled by the texture factor and is never culled.
            this._render.DrawString(fonte, texto,(posicao * this.FatorEscalaPosicao) + _offset, cor, 0f,Vector2.Zero,_escala, SpriteEffects.None, 0f);
        }
        /// <summary>
        /// Render String (MultiplicaEscala Multiplica a escala da fonte(Padrão 1))
        /// </summary>
        /// <param name="fonte"></param>
        /// <param name="texto"></param>
        /// <param name="multiplicaSize"></param>
        /// <param name="posicao"></param>
        /// <param name="cor"></param>
        public void RenderString(SpriteFont fonte, string texto, float multiplicaSize, Vector2 posicao, Color cor)
        {
            // The extra factor multiplies the texture scale, so 1 matches the overload above.
            this._render.DrawString(fonte, texto, (posicao * this.FatorEscalaPosicao) + _offset, cor, 0f, Vector2.Zero, _escala*multiplicaSize, SpriteEffects.None, 0f);
        }
        /// <summary>
        /// RenderDraw com varredura na tela
        /// </summary>
        /// <param name="textura"></param>
        /// <param name="regiao"></param>
        /// <param name="posicao"></param>
        /// <param name="angulo"></param>
        /// <param name="origem"></param>
        /// <param name="forcarRenderizacao"></param>
        public void RenderDraw(Texture2D textura,TextureRegion regiao,Vector2 posicao,float angulo,Vector2 origem = default(Vector2),bool forcarRenderizacao = false)
        {
            // The test box starts at the scaled draw position and ignores origin, rotation and
            // offset. Because & does not short-circuit, the test still runs when forcing is on,
            // but its result is ignored.
            if (!forcarRenderizacao & !this.VerificarSeRenderiza((int)(posicao.X * FatorEscalaPosicao.X), (int)(posicao.Y * FatorEscalaPosicao.Y), (int)(regiao.Bounds.Width * this._escala.X), (int)(regiao.Bounds.Height * this._escala.Y))){return;}
            this._render.Draw(textura, (posicao * FatorEscalaPosicao) + _offset, regiao.Bounds, Color.White, angulo, origem, this._escala, SpriteEffects.None, 0f);
        }
        public void RenderDraw(Texture2D textura, TextureRegion regiao, Vector2 posicao, float angulo,float escala, Vector2 origem)
        {
            // The extra escala scales the drawing, but the culling size uses the texture factor
            // alone.
            if (!this.VerificarSeRenderiza((int)(posicao.X * FatorEscalaPosicao.X), (int)(posicao.Y * FatorEscalaPosicao.Y), (int)(regiao.Bounds.Width * this._escala.X), (int)(regiao.Bounds.Height * this._escala.Y))) { return; }
            this._render.Draw(textura, (posicao * FatorEscalaPosicao) + _offset, regiao.Bounds, Color.White, angulo, origem, this._escala*escala, SpriteEffects.None, 0f);
        }
        public void RenderDraw(Texture2D textura, TextureRegion regiao, Vector2 posicao,Color cor, float angulo, float escala, Vector2 origem)
        {
            // Like the previous overload, with a tint color.
            if (!this.VerificarSeRenderiza((int)(posicao.X * FatorEscalaPosicao.X), (int)(posicao.Y * FatorEscalaPosicao.Y), (int)(regiao.Bounds.Width * this._escala.X), (int)(regiao.Bounds.Height * this._escala.Y))) { return; }
            this._render.Draw(textura, (posicao * FatorEscalaPosicao) + _offset, regiao.Bounds, cor, angulo, origem, this._escala * escala, SpriteEffects.None, 0f);
        }
        public void RenderDraw(Texture2D textura, TextureRegion regiao, Vector2 posicao,Color cor, float angulo,Vector2 origem)
        {
            // Tinted draw at the texture factor, culled by the region size.
            if (!this.VerificarSeRenderiza((int)(posicao.X * FatorEscalaPosicao.X), (int)(posicao.Y * FatorEscalaPosicao.Y), (int)(regiao.Bounds.Width * this._escala.X), (int)(regiao.Bounds.Height * this._escala.Y))) { return; }
            this._render.Draw(textura, (posicao * FatorEscalaPosicao) + _offset, regiao.Bounds, cor, angulo, origem, this._escala, SpriteEffects.None, 0f);
        }

        public void RenderDraw(Texture2D textura, Vector2 posicao,float angulo, Vector2 origem, bool forcarRenderizacao = false)
        {
            // A null source rectangle draws the whole texture, and its bounds are used for
            // culling.
            if (!forcarRenderizacao & !this.VerificarSeRenderiza((int)(posicao.X * FatorEscalaPosicao.X), (int)(posicao.Y * FatorEscalaPosicao.Y), (int)(textura.Bounds.Width * this._escala.X), (int)(textura.Bounds.Height * this._escala.Y))) { return; }
            this._render.Draw(textura, (posicao * FatorEscalaPosicao) + _offset,null, Color.White, angulo, origem, this._escala, SpriteEffects.None, 0f);
        }
        public void RenderDraw(Texture2D textura, Rectangle sourceRetangulo ,Vector2 posicao, float angulo, Vector2 origem)
        {
            // Draws only sourceRetangulo, but culls using the full texture size.
            if (!this.VerificarSeRenderiza((int)(posicao.X * FatorEscalaPosicao.X), (int)(posicao.Y * FatorEscalaPosicao.Y), (int)(textura.Bounds.Width * this._escala.X), (int)(textura.Bounds.Height * this._escala.Y))) { return; }
            this._render.Draw(textura, (posicao * FatorEscalaPosicao) + _offset, sourceRetangulo, Color.White, angulo, origem, this._escala, SpriteEffects.None, 0f);
        }

        public void RenderDraw(Texture2D textura, Vector2 posicao,float angulo,float escala, Vector2 origem)
        {
            if (!this.VerificarSeRenderiza((int)(posicao.X * FatorEscalaPosicao.X), (int)(posicao.Y * FatorEscalaPosicao.Y), (int)(textura.Bounds.Width * this._escala.X), (int)(textura.Bounds.Height * this._escala.Y))) { return; }
            // Uniform extra scale on the drawing; culling uses the unscaled texture size.
            this._render.Draw(textura, (posicao * FatorEscalaPosicao) + _offset, null, Color.White, angulo, origem, this._escala*escala, SpriteEffects.None, 0f);
        }
        public void RenderDraw(Texture2D textura, Vector2 posicao, float angulo, Vector2 escala, Vector2 origem)
        {
            if (!this.VerificarSeRenderiza((int)(posicao.X * FatorEscalaPosicao.X), (int)(posicao.Y * FatorEscalaPosicao.Y), (int)(textura.Bounds.Width * this._escala.X), (int)(textura.Bounds.Height * this._escala.Y))) { return; }
            // Vector2 extra scale allows different horizontal and vertical stretching.
            this._render.Draw(textura, (posicao * FatorEscalaPosicao) + _offset, null, Color.White, angulo, origem, this._escala * escala, SpriteEffects.None, 0f);
        }
        public void RenderDraw(Texture2D textura, Vector2 posicao, Color cor, float angulo, float escala, Vector2 origem)
        {
            if (!this.VerificarSeRenderiza((int)(posicao.X * FatorEscalaPosicao.X), (int)(posicao.Y * FatorEscalaPosicao.Y), (int)(textura.Bounds.Width * this._escala.X), (int)(textura.Bounds.Height * this._escala.Y))) { return; }
            // Tinted whole-texture draw with a uniform extra scale.
            this._render.Draw(textura, (posicao * FatorEscalaPosicao) + _offset, null,cor, angulo, origem, this._escala * escala, SpriteEffects.None, 0f);
        }

        public void RenderDraw(Texture2D textura, Vector2 posicao, Color cor, float angulo, Vector2 origem)
        {
            if (!this.VerificarSeRenderiza((int)(posicao.X * FatorEscalaPosicao.X), (int)(posicao.Y * FatorEscalaPosicao.Y), (int)(textura.Bounds.Width * this._escala.X), (int)(textura.Bounds.Height * this._escala.Y))) { return; }
            // Tinted whole-texture draw at the texture factor.
            this._render.Draw(textura, (posicao * FatorEscalaPosicao) + _offset, null, cor, angulo, origem, this._escala, SpriteEffects.None, 0f);
        }

        public void RenderDraw(Texture2D textura, Vector2 posicao,float angulo, Vector2 origem, SpriteEffects efeito)
        {
            if (!this.VerificarSeRenderiza((int)(posicao.X * FatorEscalaPosicao.X), (int)(posicao.Y * FatorEscalaPosicao.Y), (int)(textura.Bounds.Width * this._escala.X), (int)(textura.Bounds.Height * this._escala.Y))) { return; }
            // efeito allows horizontal or vertical flipping at the texture factor.
            this._render.Draw(textura, (posicao * FatorEscalaPosicao) + _offset, null, Color.White, angulo, origem, this._escala, efeito, 0f);
        }

        public void RenderDraw(Texture2D textura, Vector2 posicao, Color cor, float angulo, Vector2 origem, Vector2 escala, SpriteEffects efeito)
        {
            if (!this.VerificarSeRenderiza((int)(posicao.X * FatorEscalaPosicao.X), (int)(posicao.Y * FatorEscalaPosicao.Y), (int)(textura.Bounds.Width * this._escala.X), (int)(textura.Bounds.Height * this._escala.Y))) { return; }
            // escala is used as given and is not multiplied by the texture factor, so the caller
            // supplies the final scale.
            this._render.Draw(textura, (posicao * FatorEscalaPosicao) +_offset, null, cor, angulo, origem,escala, efeito, 0f);
        }

        public void RenderDraw(Texture2D textura, Vector2 posicao,Rectangle frame,float angulo, Vector2 origem, SpriteEffects efeito)
        {
            if (!this.VerificarSeRenderiza((int)(posicao.X * FatorEscalaPosicao.X), (int)(posicao.Y * FatorEscalaPosicao.Y), (int)(frame.Width * this._escala.X), (int)(frame.Height * this._escala.Y))) { return; }
            // frame is both the source rectangle and the culling size.
            this._render.Draw(textura, (posicao * FatorEscalaPosicao) + _offset, frame, Color.White,angulo, origem, this._escala, efeito, 0f);
        }

        public void RenderDrawSemZoom(Texture2D textura, Vector2 posicao, Rectangle? frame, float angulo, Vector2 origem, float escala, SpriteEffects efeito)
        {
            // frame.Value throws InvalidOperationException when frame is null; the same holds for
            // the two overloads below.
            if (!this.VerificarSeRenderiza((int)(posicao.X * FatorEscalaPosicao.X), (int)(posicao.Y * FatorEscalaPosicao.Y), (int)(frame.Value.Width * this._escala.X), (int)(frame.Value.Height * this._escala.Y))) { return; }
            // Dividing by Zoom cancels the camera zoom, so the sprite keeps its screen size; zoom
            // 0.5 doubles the draw scale.
            this._render.Draw(textura, (posicao * FatorEscalaPosicao) + _offset, frame, Color.White, angulo, origem, _escala / Zoom, efeito, 0f);
        }

        public void RenderDraw(Texture2D textura, Vector2 posicao, Rectangle? frame, Color cor, float angulo, Vector2 origem, SpriteEffects efeito)
        {
            if (!this.VerificarSeRenderiza((int)(posicao.X * FatorEscalaPosicao.X), (int)(posicao.Y * FatorEscalaPosicao.Y), (int)(frame.Value.Width * this._escala.X), (int)(frame.Value.Height * this._escala.Y))) { return; }
            // Tinted frame draw at the texture factor.
            this._render.Draw(textura, (posicao * FatorEscalaPosicao) + _offset, frame, cor, angulo, origem, this._escala, efeito, 0f);
        }

        public void RenderDraw(Texture2D textura, Vector2 posicao, Rectangle? frame,Color cor, float angulo, Vector2 origem, float escala, SpriteEffects efeito)
        {
            if (!this.VerificarSeRenderiza((int)(posicao.X * FatorEscalaPosicao.X), (int)(posicao.Y * FatorEscalaPosicao.Y), (int)(frame.Value.Width * this._escala.X), (int)(frame.Value.Height * this._escala.Y))) { return; }
            // Tinted frame draw with the extra scale multiplying the texture factor.
            this._render.Draw(textura, (posicao * FatorEscalaPosicao) + _offset, frame,cor, angulo, origem, this._escala*escala, efeito, 0f);
        }
 
        /// <summary>
        /// Termina Render
        /// </summary>
        public void RenderEnd()
        {
            // Flushes the deferred batch; each call must pair with an earlier RenderBegin.
            _render.End();
        }
    }
}
