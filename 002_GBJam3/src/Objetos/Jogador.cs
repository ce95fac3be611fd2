/*
 * Player sprite. Each Update reads input in Controlar, applies Gravidade when not on the ground
 * and resolves overlaps with the map in ColidirComTiles. It then checks damage from attacking
 * enemies and enemy shots, deflects shots with the melee box and picks an animation. Energy and
 * power live in ConstantesJogador, while shots and enemies are shared through the level's lists. A
 * damage hit starts a two-second recovery window, during which Draw makes the sprite blink. When
 * energy reaches zero, normal updates stop, the "dano" animation plays out, and then morrendo is
 * set and the level's fade-out starts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using ZenmeVel;
using ZenmeVel.Sprites;
using ZenmeVel.Sprites.Animacao;
using GBJam3.Util;
using GBJam3.Cenas;
using ZenmeVel.Level;
using Microsoft.Xna.Framework.Audio;

namespace GBJam3.Objetos
{
    public class Jogador : Sprite
    {
        /// <summary>
        /// Holds the same camera as the inherited camera field; both are assigned in the
        /// constructor.
        /// </summary>
        private Camera _camera;

        /// <summary>
        /// Collision and damage box, 10x27, inset 11 px from Posicao.X. For Posicao (100,50) it is
        /// (111,50) to (121,77).
        /// </summary>
        public Rectangle Corpo
        {
            get
            {
                return new Rectangle((int)Posicao.X + 11, (int)Posicao.Y, 10, 27);
            }
        }

        private SpriteEffects _orientacao;

        private bool _isPlataforma;

        private bool _isPulando;
        private bool _isPedrando;
        private bool _isEmpurrando;

        private bool _morte;

        public bool IsPulandoDuplamente;
        public bool IsHit;

        private BaseLevel level;

        private List<Efeito> efeitos = new List<Efeito>();

        /// <summary>
        /// While set, enemy contact and enemy shots cost no energy. It is cleared two seconds after
        /// inicioRecuperacao.
        /// </summary>
        public bool recuperacao = false;
        public float inicioRecuperacao = 0;

        private GerenciadorDeAnimacao animacao_ataque;

        private bool mortePosicionada = false;
        private bool morrendo = false;
        private bool levantaOBraco = false;
        public Point posicaoDaMorte;
        private bool iniciouPMorte = false;
        private Vector2 dimensaoLevel = Vector2.Zero;
        private Vector2 posicaoAChegarNaTela = new Vector2(105, 60);
        private Vector2 velocidadeMorte = new Vector2(30);

        public bool ChegouNoFim = false;

        /// <summary>
        /// Melee box in front of the body, 8x27. With Posicao.X 100 it spans 120..128 when facing
        /// right and 104..112 when facing left, just beyond Corpo's 111..121.
        /// </summary>
        public Rectangle CorpoHit
        {
            get
            {
                if(_orientacao == SpriteEffects.None)
                    return new Rectangle((int)Posicao.X + 20, (int)Posicao.Y, 8, 27);
                else
                    return new Rectangle((int)Posicao.X + 4, (int)Posicao.Y, 8, 27);
            }
        }

        public bool IsPlataforma
        {
            get { return _isPlataforma; }
            set { _isPlataforma = value; }
        }

        public bool IsPulando
        {
            get { return _isPulando; }
            set { _isPulando = value; }
        }

        private Vector2 velocidadeResultante = Vector2.Zero;

        private Vector2 posicaoAnterior;

        private String animacaoAtual = "parado";

        /// <summary>
        /// Vertical offset from Posicao at which jump and landing dust effects are spawned.
        /// </summary>
        private int deslocamentoEfeitosPulo = 14;

        private bool podeativarefeitoqueda = false;
        private bool somDeCargaAtivo = false;
        private bool soltaTiro = false;
        private bool ativaAnimaAtaqueLonge = false;

        /// <summary>
        /// APressTempo holds the time at which a held A turns into a charge: press time plus 0.25
        /// s.
        /// </summary>
        private float APressTempo = 0f;
        private bool APress = false;
        private bool AtaqueCarregado = false;

        /// <summary>
        /// Set by Gravidade from the sign of the vertical velocity. ColidirComTiles reads
        /// puloSubindo to stop upward speed when the head hits a ceiling.
        /// </summary>
        public bool puloSubindo;
        public bool puloCaindo;

        private Vector2 posicaoFisica = Vector2.Zero;

        public Jogador(BaseLevel level, Camera camera, Vector2 posicao)
        {
            this.level = level;

            _camera = camera;
            this.camera = camera;

            Posicao = posicao;
            // Initialize needs level and camera already set, because it builds animation managers
            // on _camera.
            Initialize();
        }

        public void Initialize()
        {
            _orientacao = SpriteEffects.None;

            // X is the walking speed in pixels per second used by Controlar. Y is the vertical
            // velocity changed by jumps and gravity.
            Velocidade = new Vector2(80f, 0f);

            InicializarAnimacoes();

            // Origem is taken from the current animation's frame size, so InicializarAnimacoes
            // must run first.
            Origem = new Vector2(Animacoes.AnimacaoAtual.DimensaoFrame.X / 2.0f, Animacoes.AnimacaoAtual.DimensaoFrame.Y / 2.0f);

            Peso = 3f;

            efeitos = new List<Efeito>();

            cor = Color.White;
        }

        public void InicializarAnimacoes()
        {
            // The body manager holds every animation keyed by the names UpdateAnimacao assigns.
            // Non-looping entries report Finalizada, which Update and Controlar use as
            // end-of-action signals.
            GerenciadorDeAnimacao gerenciador = new GerenciadorDeAnimacao(_camera);

            Animacao parado = new Animacao(Texturas.t_objetos, Texturas.jogador_idle, 4, 4, 32, 28);
            parado.IsLoop = true;
            gerenciador.AddAnimacao(parado, "parado");

            Animacao correndo = new Animacao(Texturas.t_objetos, Texturas.jogador_walk, 20, 8, 32, 28);
            correndo.IsLoop = true;
            gerenciador.AddAnimacao(correndo, "correndo");

            Animacao pulando = new Animacao(Texturas.t_objetos, Texturas.jogador_jump, 10, 4, 32, 28);
            pulando.IsLoop = true;
            gerenciador.AddAnimacao(pulando, "pulando");

            Animacao atacando = new Animacao(Texturas.t_objetos, Texturas.jogador_hit, 10, 3, 32, 28);
            atacando.IsLoop = false;
            gerenciador.AddAnimacao(atacando, "atacando");
            Animacao ataqueLonge = new Animacao(Texturas.t_objetos, Texturas.jogador_atacando_longe, 10, 3, 32, 28);
            ataqueLonge.IsLoop = false;
            gerenciador.AddAnimacao(ataqueLonge, "atacando_longe");

            Animacao danificando = new Animacao(Texturas.t_objetos, Texturas.jogador_damage, 8, 2, 32, 28);
            danificando.IsLoop = false;
            gerenciador.AddAnimacao(danificando, "dano");

            Animacao morrendo = new Animacao(Texturas.t_objetos, Texturas.jogador_morrendo, 8, 4, 32, 28);
            morrendo.IsLoop = false;
            gerenciador.AddAnimacao(morrendo, "morrendo");

            gerenciador.animacaoAtual = "parado";

            Animacoes = gerenciador;

            // A second manager for the charge overlay, drawn over the body only while
            // AtaqueCarregado is set.
            animacao_ataque = new GerenciadorDeAnimacao(_camera);

            Animacao carregando = new Animacao(Texturas.t_objetos, Texturas.jogador_carregando, 17, 6, 32, 28);
            carregando.IsLoop = false;
            animacao_ataque.AddAnimacao(carregando, "carregando");

            Animacao carregado = new Animacao(Texturas.t_objetos, Texturas.jogador_carregado, 10, 2, 32, 28);
            carregado.IsLoop = true;
            animacao_ataque.AddAnimacao(carregado, "carregado");

            animacao_ataque.animacaoAtual = "carregando";
        }

        public bool Morrendo
        {
            get { return morrendo; }
        }
        
        public void Update(GameTime gameTime, Mapa mapa, bool ativar = true)
        {
            // Only one branch runs per frame. After death starts, iniciouPMorte blocks the normal
            // branch for good, so input, gravity, collisions and damage checks all stop.
            if (morrendo && level.FadeOutFinalizado)
            {
                UpdateMorte(gameTime);
            }
            else if(levantaOBraco)
            {
                // Waits for the non-looping "dano" animation to end before setting morrendo and
                // asking the level to fade out.
                if(levantaOBraco && Animacoes.animacoes["dano"].Finalizada)
                {                    
                    morrendo = true;
                    level.AtivarFadeOut();
                }
            }
            else if(!iniciouPMorte)
            {
                // With ativar false the caller freezes input, while gravity, collisions and damage
                // still run.
                if (ativar)
                {
                    Controlar(gameTime);
                }

                // ColidirComTiles clears IsPlataforma on any frame without ground contact, so
                // gravity resumes on the next frame after walking off a ledge.
                if (!IsPlataforma)
                {
                    Gravidade(gameTime);
                }

                ColidirComTiles(mapa);
                
                // IsHit, which enables CorpoHit and blocks walking on the ground, lasts as long as
                // the non-looping "atacando" animation.
                if(Animacoes.animacoes["atacando"].Finalizada && IsHit)
                {
                    IsHit = false;
                }

                for(int j = 0; j < level.inimigos.Count; j++)
                {
                    // Contact hurts only while the enemy is attacking and the player is not
                    // recovering. Each hit costs one energy and restarts the two-second window.
                    if(Corpo.Intersects(level.inimigos[j].CorpoAtaque) && level.inimigos[j].Atacando && !recuperacao)
                    {
                        ConstantesJogador.RemoverEnergia();
                        recuperacao = true;
                        inicioRecuperacao = (float)gameTime.TotalGameTime.TotalSeconds;
                    }
                }

                for (int i = 0; i < level.tiros.Count; i++)
                {
                    if (level.tiros[i].tipo == TipoTiro.Inimigo)
                    {
                        // Damage is checked before deflection, so a shot touching Corpo hurts even
                        // during a melee swing. Only the shot that hits is removed.
                        if (Corpo.Intersects(level.tiros[i].Corpo) && !recuperacao)
                        {
                            ConstantesJogador.RemoverEnergia();
                            recuperacao = true;
                            inicioRecuperacao = (float)gameTime.TotalGameTime.TotalSeconds;
                            level.tiros[i].Remover = true;
                            // Restarts the damage animation from its first frame so each hit shows
                            // the full flinch.
                            Animacoes.animacoes["dano"].Reset = true;
                            Animacoes.animacoes["dano"].FrameAtual = 0;
                        }
                        else if (CorpoHit.Intersects(level.tiros[i].Corpo) && gameTime.TotalGameTime.TotalSeconds > level.tiros[i].ultimavirada + 1f && IsHit)
                        {
                            level.tiros[i].velocidade.X *= -1;
                            level.tiros[i].ultimavirada = (float)gameTime.TotalGameTime.TotalSeconds;
                            level.tiros[i].rebatido = true;
                            // The sprite is mirrored to match the reversed X velocity.
                            if (level.tiros[i].Orientacao == SpriteEffects.None)
                                level.tiros[i].Orientacao = SpriteEffects.FlipHorizontally;
                            else
                                level.tiros[i].Orientacao = SpriteEffects.None;
                        }
                    }
                }

                if (inicioRecuperacao + 2 < gameTime.TotalGameTime.TotalSeconds && recuperacao)
                {
                    recuperacao = false;
                }

                for (int i = 0; i < efeitos.Count; i++)
                {
                    efeitos[i].Update(gameTime);

                    if (efeitos[i].Destruir)
                    {
                        // Stepping i back keeps the element that shifts into slot i from being
                        // skipped.
                        efeitos.Remove(efeitos[i]);
                        i--;
                    }
                }
            }

            // Checked every frame whatever the branch, but the flags let it fire only once. The
            // death point is stored in screen coordinates through camera.MundoParaTela.
            if(ConstantesJogador.Energia <= 0 && !iniciouPMorte && !levantaOBraco)
            {
                posicaoDaMorte = new Point((int)this.camera.MundoParaTela(Posicao).X, (int)this.camera.MundoParaTela(Posicao).Y);
                levantaOBraco = true;
                iniciouPMorte = true;
                Animacoes.animacoes["dano"].Reset = true;
            }

            // Animation advances every frame, including during the death sequence.
            UpdateAnimacao(gameTime);
        }

        private void UpdateMorte(GameTime gameTime)
        {

        }

        /// <summary>
        /// Entry point for damage from other code. Energy drops only outside recovery, but the
        /// timer always restarts, so repeated calls extend the invulnerable time.
        /// </summary>
        public void RemoverEnergia(GameTime gameTime)
        {
            if (!recuperacao)
                ConstantesJogador.RemoverEnergia();
            recuperacao = true;
            inicioRecuperacao = (float)gameTime.TotalGameTime.TotalSeconds;
        }

        private void UpdateAnimacao(GameTime gameTime)
        {
            // Later checks override earlier ones, giving priority parado < correndo < pulando <
            // atacando < atacando_longe < dano < morrendo.
            animacaoAtual = "parado";

            if (Math.Abs(velocidadeResultante.X) > 0f)
            {
                animacaoAtual = "correndo";
            }

            // Also covers walking off a ledge without jumping, once the fall speed passes 10.
            if (IsPulando || (!IsPlataforma && Math.Abs(Velocidade.Y) > 10))
            {
                animacaoAtual = "pulando";
            }

            if (IsHit)
            {
                animacaoAtual = "atacando";
            }

            if (ativaAnimaAtaqueLonge)
            {
                animacaoAtual = "atacando_longe";
            }

            // && binds tighter than ||: "dano" shows during the first 0.35 s of recovery, or at
            // any time while levantaOBraco is set.
            if(recuperacao && inicioRecuperacao + 0.35 > gameTime.TotalGameTime.TotalSeconds || levantaOBraco)
            {
                animacaoAtual = "dano";
            }

            if(ChegouNoFim)
            {
                animacaoAtual = "morrendo";
            }

            Animacoes.animacaoAtual = animacaoAtual;
            Animacoes.Update(gameTime);

            // The overlay stays on "carregando" until that non-looping animation finishes, then
            // switches to the looping "carregado". It advances only while charged.
            if(AtaqueCarregado)
            {
                animacao_ataque.animacaoAtual = "carregando";
                if (AtaqueCarregado && animacao_ataque.animacoes["carregando"].Finalizada)
                {
                    animacao_ataque.animacaoAtual = "carregado";
                }
                animacao_ataque.Update(gameTime);
            }

        }

        /// <summary>
        /// Input is read as edges against the previous frame's flags. Horizontal movement is
        /// applied to Posicao at the end, before gravity and collision run.
        /// </summary>
        public void Controlar(GameTime gameTime)
        {
            velocidadeResultante = Vector2.Zero;


            // Holding both directions moves nothing. During a melee swing the player can move only
            // while airborne.
            if (Controle.Esquerda && !Controle.Direita && (!IsHit || IsPulando))
            {
                // The step is truncated to whole pixels. At 80 px/s and 60 frames per second, 80 ×
                // 0.0167 = 1.33 becomes 1 px, an effective 60 px/s.
                velocidadeResultante.X = (int)(-Velocidade.X * (float)gameTime.ElapsedGameTime.TotalSeconds);
                _orientacao = SpriteEffects.FlipHorizontally;
            }
            else if (Controle.Direita && !Controle.Esquerda && (!IsHit || IsPulando))
            {
                velocidadeResultante.X = (int)(Velocidade.X * (float)gameTime.ElapsedGameTime.TotalSeconds);
                _orientacao = SpriteEffects.None;
            }

            // Up or B, on the frame it is pressed, gives a first jump, then one mid-air jump.
            // IsPulandoDuplamente is cleared on landing. Walking off a ledge leaves IsPulando
            // unset, so the first press in the air is a normal jump.
            if ((Controle.Cima && !Controle.CimaAnterior) || (Controle.B && !Controle.BAnterior))
            {
                if (!IsPulando)
                {
                    // Landing dust is armed only by a player-started jump, so dropping off a ledge
                    // lands without it.
                    podeativarefeitoqueda = true;
                    AplicarImpulsoVertical(200);
                    IsPulando = true;
                    Sons.kelda_pulo.Play();

                    efeitos.Add(new Efeito(camera, new Vector2(Posicao.X, Posicao.Y + deslocamentoEfeitosPulo), Texturas.jogador_efeito_impulso, 10, 3, 32, 23));
                }
                else if (!IsPulandoDuplamente)
                {
                    AplicarImpulsoVertical(200);
                    IsPulandoDuplamente = true;
                    Sons.kelda_pulo.Play();

                    efeitos.Add(new Efeito(camera, new Vector2(Posicao.X, Posicao.Y + deslocamentoEfeitosPulo), Texturas.jogador_efeito_impulso, 10, 3, 32, 23));
                }
            }

            // Pressing A starts the 0.25 s hold timer, rewinds the charging overlay and arms a
            // single shot. Presses during a long attack are ignored.
            if (Controle.A && !Controle.AAnterior && !APress && !ativaAnimaAtaqueLonge)
            {
                APressTempo = (float)gameTime.TotalGameTime.TotalSeconds + 0.25f;
                APress = true;
                animacao_ataque.animacoes["carregando"].Reset = true;
                soltaTiro = true;
            }

            // Charging needs power left; with Poder at 0, a long hold still ends in a melee on
            // release.
            if(APress && gameTime.TotalGameTime.TotalSeconds > APressTempo && ConstantesJogador.Poder > 0 && !AtaqueCarregado)
            {
                AtaqueCarregado = true;
                Sons.kelda_carga.Play();
            }

            if(AtaqueCarregado && animacao_ataque.animacoes["carregando"].Finalizada && !somDeCargaAtivo)
            {
                somDeCargaAtivo = true;
            }

            if(!Controle.A && Controle.AAnterior)
            {
                // On release: charge finished gives a long attack. Released before 0.25 s gives a
                // melee. Charge begun but unfinished gives nothing, because AtaqueCarregado is
                // true but the charging animation has not ended.
                if(AtaqueCarregado && animacao_ataque.animacoes["carregando"].Finalizada)
                {
                    ativaAnimaAtaqueLonge = true;
                    Animacoes.animacoes["atacando_longe"].Reset = true;
                }
                else if(!AtaqueCarregado && !IsHit && !Animacoes.animacaoAtual.Equals("dano"))
                {
                    IsHit = true;
                    Animacoes.animacoes["atacando"].Reset = true;
                    Sons.kelda_porrada.Play();
                }

                AtaqueCarregado = false;
                APress = false;
                somDeCargaAtivo = false;

                if (Sons.kelda_carga.State == SoundState.Playing)
                {
                    Sons.kelda_carga.Stop();
                }
            }

            // The charged sound restarts whenever it stops, for as long as the full charge is
            // held.
            if (somDeCargaAtivo)
            {
                if(Sons.kelda_carregado.State != SoundState.Playing)
                    Sons.kelda_carregado.Play();
            }

            // The shot spawns once, after the long-attack animation leaves frame 0, guarded by
            // soltaTiro. It appears 10 px below the top, at Corpo's right edge or 15 px left of
            // its left edge.
            if (ativaAnimaAtaqueLonge && Animacoes.animacoes["atacando_longe"].FrameAtual > 0 && soltaTiro)
            {
                Sons.kelda_tiro.Play();
                soltaTiro = false;
                if (_orientacao == SpriteEffects.None)
                {
                    level.tiros.Add(new Tiro(level.mapa.corposColisao, camera, TipoTiro.Jogador, DirecaoTiro.Direita,
                        new Vector2(Corpo.Right, Posicao.Y +10), gameTime));
                }
                else
                    level.tiros.Add(new Tiro(level.mapa.corposColisao, camera, TipoTiro.Jogador, DirecaoTiro.Esquerda,
                        new Vector2(Corpo.Left - 15, Posicao.Y + 10), gameTime));
                ConstantesJogador.RemoverPoder();
            }

            if(ativaAnimaAtaqueLonge && Animacoes.animacoes["atacando_longe"].Finalizada)
            {
                ativaAnimaAtaqueLonge = false;
            }

            Posicao += velocidadeResultante;
        }

        /// <summary>
        /// Returns the width and height of the overlap of two rectangles, which is positive only
        /// when they intersect. For A(0,0,10,10) and B(6,8,10,10) it gives (4,2).
        /// </summary>
        public Vector2 getDiferencaRetangulo(Rectangle rectA, Rectangle rectB)
        {
            int top = Math.Max(rectA.Top, rectB.Top);
            int bottom = Math.Min(rectA.Bottom, rectB.Bottom);
            int left = Math.Max(rectA.Left, rectB.Left);
            int right = Math.Min(rectA.Right, rectB.Right);

            return new Vector2(right - left, bottom - top);
        }

        public void ColidirComTiles(Mapa mapa)
        {
            bool has = false;
            for (int i = 0; i < mapa.corposColisao.Count; i++)
            {
                // Corpo is recomputed from Posicao on each pass, so a push from one rectangle
                // affects the overlap tested against the next.
                if (Corpo.Intersects(mapa.corposColisao[i]))
                {
                    Vector2 dip = getDiferencaRetangulo(Corpo, mapa.corposColisao[i]);
                    Vector2 nPosicao = Posicao;

                    Vector2 nVelocidade = Velocidade;

                    // Wider-than-tall overlap means vertical contact. If the player's top is above
                    // the tile's top it is a landing: push up by the overlap height, set a small
                    // downward speed and mark ground.
                    if (dip.X > dip.Y && Posicao.Y < mapa.corposColisao[i].Y)
                    {
                        if (!IsPlataforma)
                        {
                            nPosicao.Y = nPosicao.Y - dip.Y;
                            nVelocidade.Y = 10f;
                            IsPlataforma = true;
                            if (podeativarefeitoqueda)
                            {
                                efeitos.Add(new Efeito(camera, new Vector2(Posicao.X, Posicao.Y + deslocamentoEfeitosPulo), Texturas.jogador_efeito_queda, 10, 3, 32, 23));
                                podeativarefeitoqueda = false;
                            }
                        }

                        // has stays true while standing, even though the position is adjusted only
                        // on the landing frame, so IsPlataforma is not cleared while standing.
                        has = true;
                        IsPulando = false;
                        IsPulandoDuplamente = false;
                    }
                    else if(dip.X > dip.Y && Posicao.Y > mapa.corposColisao[i].Y)
                    {
                        // Ceiling hit: push down one pixel more than the overlap, and stop
                        // vertical speed only while rising.
                        nPosicao.Y = nPosicao.Y + (dip.Y + 1);
                        if(puloSubindo)
                            nVelocidade.Y = 0;
                    }
                    else if (dip.Y > dip.X)
                    {

                        if (Controle.Direita)
                        {
                            nPosicao.X = nPosicao.X - dip.X;
                        }
                        if (Controle.Esquerda)
                        {
                            nPosicao.X = nPosicao.X + dip.X;
                        }
                    }

                    Posicao = TransformarParaInteiro(nPosicao);
                    Velocidade = nVelocidade;
                }

            }


            if (!has)
            {
                IsPlataforma = false;
            }
        }

        protected void Gravidade(GameTime gameTime)
        {
            // Speed is clamped to [-190, 140] before use, so a 200 jump impulse moves at 190 on
            // its first frame.
            float delta = (float)gameTime.ElapsedGameTime.TotalSeconds;

            Vector2 nPosicao = Posicao;
            Vector2 nVelocidade = Velocidade;

            if (nVelocidade.Y < -190f)
            {
                nVelocidade.Y = -190f;
            }
            else if (nVelocidade.Y > 140f)
            {
                nVelocidade.Y = 140f;
            }

            // A constant 40 px/s is added on top of the velocity. At dt 1/60 with Vy -190, Y moves
            // (40-190)/60 = -2.5, so 100 becomes 97.5, which is floored to 97.
            nPosicao.Y = nPosicao.Y + (40f * delta + nVelocidade.Y * delta);
            // With Peso 3 the acceleration is 4.5 times Constantes.Gravidade.
            nVelocidade.Y = nVelocidade.Y + Constantes.Gravidade * delta * Peso * 1.5f;

            if (nVelocidade.Y > 0)
            {
                puloSubindo = false;
                puloCaindo = true;
            }
            else
            {
                // A vertical speed of exactly zero counts as rising.
                puloSubindo = true;
                puloCaindo = false;
            }

            Posicao = TransformarParaInteiro(nPosicao);
            Velocidade = nVelocidade;
        }

        public void AplicarImpulsoVertical(float forca)
        {
            Vector2 nVelocidade = Velocidade;

            // Replaces any current vertical speed rather than adding to it. Clearing IsPlataforma
            // lets gravity run on the next Update.
            nVelocidade.Y = -forca;

            Velocidade = nVelocidade;
            IsPlataforma = false;
        }

        /// <summary>
        /// Floors toward negative infinity: -2.5 becomes -3 and 2.5 becomes 2. This keeps Posicao
        /// on whole pixels.
        /// </summary>
        private Vector2 TransformarParaInteiro(Vector2 valor)
        {
            valor.X = (int)Math.Floor(valor.X);
            valor.Y = (int)Math.Floor(valor.Y);

            return valor;
        }

        private Color cor;
        private bool pisca;
        private float ultimoPisca;

        private Vector2 posicaoDraw;

        public void Draw(GameTime gameTime)
        {
            // Blinking starts after the first 0.35 s of recovery, when the "dano" animation no
            // longer shows. The colour switches between white and fully transparent every 0.1 s,
            // and does not blink once morrendo is set.
            if(recuperacao && inicioRecuperacao + 0.35 < gameTime.TotalGameTime.TotalSeconds && !morrendo)
            {
                if(pisca && gameTime.TotalGameTime.TotalSeconds > ultimoPisca + 0.1)
                {
                    cor = Color.White;
                    ultimoPisca = (float)gameTime.TotalGameTime.TotalSeconds;
                    pisca = false;
                }
                else if(gameTime.TotalGameTime.TotalSeconds > ultimoPisca + 0.1)
                {
                    cor = new Color(0, 0, 0, 0);
                    ultimoPisca = (float)gameTime.TotalGameTime.TotalSeconds;
                    pisca = true;
                }
            }
            else
            {
                if(cor != Color.White)
                    cor = Color.White;
            }

            posicaoDraw.X = (int)Posicao.X;
            posicaoDraw.Y = (int)Posicao.Y;

            Animacoes.Draw(posicaoDraw, _orientacao, cor);

            // Dust effects and the charge overlay are hidden once the death fade is under way.
            if (!morrendo)
            {

                for(int i = 0; i < efeitos.Count; i++)
                {
                    efeitos[i].Draw(gameTime);
                }

                if (AtaqueCarregado)
                    animacao_ataque.Draw(posicaoDraw, _orientacao, cor);
            }

            if (Constantes.DebugAtivo)
            {
                Debug.RenderRectangle(camera, Corpo);
                if (IsHit)
                {
                    Debug.RenderRectangle(camera, CorpoHit);
                }
            }
        }

    }
}
