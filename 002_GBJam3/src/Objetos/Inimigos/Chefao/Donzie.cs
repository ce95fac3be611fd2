/*
 * Runs a boss enemy as a queue of moves in listaAnimacoes. When the queue empties it is refilled
 * to ten random entries, and each frame the move at index 0 runs once the time in tempoParaAgir
 * has passed. Each move plays its clips, may spawn effects, then removes itself and schedules the
 * next start. Player melee hits and player or rebounded shots count toward NUM_GOLPES_PARA_MORRER,
 * and each hit puts the boss into a 1.5-second hurt state that drops the current move. Reaching
 * the limit starts a death sequence that ends by setting Morreu.
 */
using Microsoft.Xna.Framework;
using ZenmeVel.Sprites.Animacao;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using ZenmeVel.Level;
using GBJam3.Util;
using System.Collections.Generic;
using ZenmeVel;
using GBJam3.Cenas;
using Microsoft.Xna.Framework.Audio;
using System;

namespace GBJam3.Objetos.Inimigos.Chefao
{
    /// <summary>
    /// Kinds of move the boss can queue; each maps to one Update method in the dispatch in
    /// UpdateInimigo.
    /// </summary>
    public enum AnimacoesDonzie
    {
        Dash, Fogo, Parado, Pulo, Soco_Terremoto
    }
    public enum VidaDonzie
    {
        Vida1, Vida2, Vida3
    }
    class Donzie : BaseInimigo
    {
        #region Variaveis

        BaseLevel baseLevel;
        Camera _camera;
        Jogador _jogador;
        Vector2 posicaoSentinela;
        /// <summary>
        /// Compared with &gt;= against numGolpesLevados, so with 10 the tenth counted hit starts
        /// the death sequence; it is public and writable.
        /// </summary>
        public int NUM_GOLPES_PARA_MORRER = 10;

        /// <summary>
        /// Pending moves; index 0 is the move in progress, and every Update method removes it when
        /// finished.
        /// </summary>
        List<AnimacoesDonzie> listaAnimacoes;
        Vector2 posicaoFisica = Vector2.Zero;

        VidaDonzie vidaDonzie;
        bool morrendoDeVez;
        float tempoUltimoDano;
        /// <summary>
        /// Seconds spent in the dano clip after the fatal hit; the morte clip starts once this
        /// reaches 3.
        /// </summary>
        float tempoPiscandoAntesMorteFinal;

        /// <summary>
        /// Absolute game time in seconds before which no queued move starts; set by
        /// GerarTempoParaAgir and zeroed by a shot hit.
        /// </summary>
        float tempoParaAgir;
        Random rand;
        bool agil;
        bool soltouFogo;
        /// <summary>
        /// True while ColidirComTiles found the hitbox resting on a tile from above; it gates
        /// gravity and the Fogo, Pulo and Soco_Terremoto moves.
        /// </summary>
        bool isPlataforma;
        bool podeAtivarEfeitoQueda;
        bool isPulando;
        bool soltouTerremoto;

        /// <summary>
        /// True during UpdatePulo's arc, which sets Y itself, so gravity and tile collision are
        /// skipped.
        /// </summary>
        bool __isPulando;
        bool inicializouVariaveisPulo;
        /// <summary>
        /// Jump arc coefficients for y = a·x² + b·x + c between x0 and x1, set on the first
        /// UpdatePulo call of a jump.
        /// </summary>
        float a, b, c, x0, x1, ym;

        Mapa mapa;
        /// <summary>
        /// The boss's own 32 by 38 hitbox, offset (10, 4) from Posicao; used for tile collision,
        /// facing, CorpoAtaque and the earthquake spawn points.
        /// </summary>
        Rectangle __corpo;
        bool isMovimentando;
        bool isFinalMovimentando;
        /// <summary>
        /// While true, facing is frozen, so a move keeps the direction it started with.
        /// </summary>
        bool executandoAnimacao;
        public bool puloSubindo;
        public bool puloCaindo;

        /// <summary>
        /// Fireballs and earthquakes spawned by the boss; this class updates, hit-tests, prunes and
        /// draws them.
        /// </summary>
        public List<Especial> efeitosPoderes;

        bool pisca;
        /// <summary>
        /// True for 1.5 seconds after a hit; while set, only the dano clip advances and Draw blinks
        /// the sprite.
        /// </summary>
        bool recuperacao;
        float ultimoPisca;
        float inicioRecuperacao;
        Color cor;
        public int numGolpesLevados;
        #endregion

        public Donzie(BaseLevel baseLevel, Camera _camera, Jogador _jogador, Vector2 posicao, Mapa mapa)
            : base(baseLevel, _camera, _jogador)
        {
            this.baseLevel = baseLevel;
            this._camera = _camera;
            this._jogador = _jogador;
            this.mapa = mapa;

            Posicao = posicao; 
            posicaoSentinela = posicao; 

            // Velocidade.X stays 12 and sets the dash speed (12 × 8 = 96 px/s); Velocidade.Y is
            // the starting fall speed for Gravidade.
            Velocidade.X = 12;
            Velocidade.Y = 12;
            __corpo = new Rectangle((int)Posicao.X + 10, (int)Posicao.Y + 4, 32, 38);
            // Millisecond is 0 to 999, so masking with 32767 leaves it unchanged and the seed lies
            // in 0 to 999.
            rand = new Random(32767 & DateTime.Now.Millisecond);

            listaAnimacoes = new List<AnimacoesDonzie>();

            vidaDonzie = VidaDonzie.Vida3;

            InicializarAnimacoes();
            // The first move is one idle cycle; SortearAnimacoes refills only when the queue is
            // empty.
            listaAnimacoes.Add(AnimacoesDonzie.Parado);
            efeitosPoderes = new List<Especial>();

        }

        /// <summary>
        /// Fills the queue to ten entries and draws a fresh random number at each test, so the odds
        /// are 10% Parado, 0.9 × 0.2 = 18% Dash, 0.9 × 0.8 × 0.6 = 43.2% Soco_Terremoto and 28.8%
        /// Fogo.
        /// </summary>
        private void SortearAnimacoes()
        {
            while (listaAnimacoes.Count < 10)
            {
                if (rand.NextDouble() > 0.9)
                {
                    listaAnimacoes.Add(AnimacoesDonzie.Parado);
                }
                else if (rand.NextDouble() > 0.8)
                {
                    listaAnimacoes.Add(AnimacoesDonzie.Dash);
                }
                else if (rand.NextDouble() > 0.4)
                {
                    listaAnimacoes.Add(AnimacoesDonzie.Soco_Terremoto);
                }
                else
                {
                    listaAnimacoes.Add(AnimacoesDonzie.Fogo);
                }

            }
        }

        /// <summary>
        /// Registers each clip under the name the Update methods switch to; all but dano are
        /// non-looping, and the move logic waits for Finalizada on them.
        /// </summary>
        private void InicializarAnimacoes()
        {
            GerenciadorDeAnimacao gerenciador_Animacoes = new GerenciadorDeAnimacao(base.camera);
            Animacao a_dash1 = new Animacao(Texturas.t_objetos, Texturas.chefao_dash_1, 10, 3, 52, 41);
            a_dash1.IsLoop = false;
            gerenciador_Animacoes.AddAnimacao(a_dash1, "dash1");
            Animacao a_dash2 = new Animacao(Texturas.t_objetos, Texturas.chefao_dash_2, 10, 2, 52, 41);
            a_dash2.IsLoop = false;
            gerenciador_Animacoes.AddAnimacao(a_dash2, "dash2");
            Animacao a_fogo = new Animacao(Texturas.t_objetos, Texturas.chefao_fogo, 10, 5, 52, 41);
            a_fogo.IsLoop = false;
            gerenciador_Animacoes.AddAnimacao(a_fogo, "fogo");
            Animacao a_parado = new Animacao(Texturas.t_objetos, Texturas.chefao_parado, 10, 4, 52, 41);
            a_parado.IsLoop = false;
            gerenciador_Animacoes.AddAnimacao(a_parado, "parado");
            Animacao a_pulo1 = new Animacao(Texturas.t_objetos, Texturas.chefao_pulo_1, 10, 6, 52, 41);
            a_pulo1.IsLoop = false;
            gerenciador_Animacoes.AddAnimacao(a_pulo1, "pulo1");
            Animacao a_pulo2 = new Animacao(Texturas.t_objetos, Texturas.chefao_pulo_2, 10, 8, 52, 41);
            a_pulo2.IsLoop = false;
            gerenciador_Animacoes.AddAnimacao(a_pulo2, "pulo2");
            Animacao a_socoterremoto = new Animacao(Texturas.t_objetos, Texturas.chefao_soco_terremoto, 10, 9, 52, 41);
            a_socoterremoto.IsLoop = false;
            gerenciador_Animacoes.AddAnimacao(a_socoterremoto, "soco_terremoto");

            Animacao a_dano = new Animacao(Texturas.t_objetos, Texturas.chefao_dano, 5, 1, 52, 41);
            a_dano.IsLoop = true;
            gerenciador_Animacoes.AddAnimacao(a_dano, "dano");

            Animacao a_morte = new Animacao(Texturas.t_objetos, Texturas.chefao_morte, 10, 8, 52, 41);
            a_morte.IsLoop = false;
            gerenciador_Animacoes.AddAnimacao(a_morte, "morte");

            
            gerenciador_Animacoes.animacaoAtual = "parado";
            Animacoes = gerenciador_Animacoes;
        }

        public override void UpdateInimigo(GameTime gameTime)
        {

            // Death sequence; the rest of this branch is skipped, but the effects block at the end
            // still runs.
            if (morrendoDeVez)
            {
                // Plays dano for 3 seconds. Refreshing inicioRecuperacao every frame keeps Draw's
                // 0.35-second blink delay from elapsing, so the boss is drawn solid white.
                if (tempoPiscandoAntesMorteFinal < 3.0f)
                {
                    tempoPiscandoAntesMorteFinal += (float)gameTime.ElapsedGameTime.TotalSeconds;
                    recuperacao = true;
                    inicioRecuperacao = (float)gameTime.TotalGameTime.TotalSeconds;
                    tempoUltimoDano = (float)gameTime.TotalGameTime.TotalSeconds;

                    UpdateDano(gameTime);

                }
                else
                {
                    base.Animacoes.animacaoAtual = "morte";
                    if (!base.Animacoes.AnimacaoAtual.Finalizada)
                    {
                        base.Animacoes.Update(gameTime);
                    }
                    else
                    {
                        // Once morte has finished, the level gets a 300 by 300 corpoProximoLevel
                        // at the origin and the boss reports Morreu.
                        level.corpoProximoLevel = new Rectangle(0, 0, 300, 300);
                        Morreu = true;

                    }
                }

            }
            else
            {

                // While hurt, only the dano clip advances: no gravity, collision, facing or moves.
                if (recuperacao)
                {
                    UpdateDano(gameTime);
                }
                else
                {

                    // Gravity is skipped when grounded or mid-jump; collision is skipped mid-jump
                    // because UpdatePulo sets Y directly.
                    if ((!isPlataforma) && (!__isPulando))
                        Gravidade(gameTime);

                    if (!__isPulando)
                        ColidirComTiles(mapa);

                    // Resyncs the hitbox after Posicao moved; the collision test just above used
                    // the box from the previous frame.
                    __corpo.X = (int)Posicao.X + 10;
                    __corpo.Y = (int)Posicao.Y + 4;

                    if (listaAnimacoes.Count == 0)
                        SortearAnimacoes();

                    if (!executandoAnimacao)
                    {
                        // FlipHorizontally when the boss centre is at or left of the player
                        // centre, otherwise None; dashes and jumps move left under None.
                        if (__corpo.Center.X <= jogador.Corpo.Center.X)
                            Orientacao = SpriteEffects.FlipHorizontally;
                        else
                            Orientacao = SpriteEffects.None;
                    }
                    
                    // Runs the head move once its start time has passed; until then the parado
                    // clip loops.
                    if (gameTime.TotalGameTime.TotalSeconds > tempoParaAgir)
                    {
                        if (listaAnimacoes[0] == AnimacoesDonzie.Dash)
                        {
                            isMovimentando = true;
                            Atacando = true;
                            // During a dash the attack box is the hitbox grown 2 pixels on each
                            // side, so 32 × 38 becomes 36 × 42.
                            CorpoAtaque = __corpo;
                            CorpoAtaque.Inflate(2, 2);
                            UpdateDash(gameTime);


                        }
                        else if (listaAnimacoes[0] == AnimacoesDonzie.Fogo)
                        {
                            // Fogo, Pulo and Soco_Terremoto wait for isPlataforma; in the air the
                            // head entry stays and is retried next frame.
                            if (isPlataforma)
                            {
                                Atacando = false;
                                UpdateFogo(gameTime);
                            }
                        }

                        else if (listaAnimacoes[0] == AnimacoesDonzie.Parado)
                        {
                            Atacando = false;
                            UpdateParado(gameTime);
                        }

                        else if (listaAnimacoes[0] == AnimacoesDonzie.Pulo)
                        {
                            if (isPlataforma)
                            {
                                Atacando = false;
                                UpdatePulo(gameTime);
                            }
                        }

                        else if (listaAnimacoes[0] == AnimacoesDonzie.Soco_Terremoto)
                        {
                            if (isPlataforma)
                            {
                                Atacando = false;
                                UpdateSocoTerremoto(gameTime);
                            }
                        }
                    }
                    else
                    {
                        base.Animacoes.animacaoAtual = "parado";
                        base.Animacoes.Update(gameTime);
                        if (base.Animacoes.AnimacaoAtual.Finalizada)
                        {
                            base.Animacoes.AnimacaoAtual.Reset = true;
                        }
                    }

                }

                // Each effect can hurt the player once: the first overlap marks it as hit and due
                // for removal.
                foreach (Especial e in efeitosPoderes)
                {
                    if (!e.atingiu)
                    {
                        if (e.Corpo.Intersects(jogador.Corpo))
                        {
                            e.atingiu = true;
                            e.destruir = true;
                            jogador.RemoverEnergia(gameTime);
                        }
                    }
                }

                if (jogador.IsHit)
                {
                    // A melee hit counts only outside the hurt state and more than 3 seconds after
                    // tempoUltimoDano.
                    if (jogador.CorpoHit.Intersects(Corpo) && !recuperacao)
                    {
                        if (tempoUltimoDano + 3f < gameTime.TotalGameTime.TotalSeconds)
                        {
                            recuperacao = true;
                            inicioRecuperacao = (float)gameTime.TotalGameTime.TotalSeconds;
                            tempoUltimoDano = (float)gameTime.TotalGameTime.TotalSeconds;

                            numGolpesLevados++;
                            if (numGolpesLevados >= NUM_GOLPES_PARA_MORRER)
                            {
                                morrendoDeVez = true;
                            }
                        }

                    }
                }

                for (int i = 0; i < level.tiros.Count; i++)
                {
                    // A shot counts if it overlaps Corpo and is the player's or was rebounded;
                    // this path checks neither recuperacao nor the 3-second window.
                    if (Corpo.Intersects(level.tiros[i].Corpo) && (level.tiros[i].rebatido || level.tiros[i].tipo == TipoTiro.Jogador))
                    {
                        Sons.kelda_tiro_impacto.Play();
                        level.tiros[i].Remover = true;
                        AdicionarEfeitoFeedbackTiro(level.tiros[i].Corpo);
                        recuperacao = true;
                        inicioRecuperacao = (float)gameTime.TotalGameTime.TotalSeconds;
                        tempoUltimoDano = (float)gameTime.TotalGameTime.TotalSeconds;
                        numGolpesLevados++;
                        // Zeroing tempoParaAgir lets the next move start as soon as the hurt state
                        // ends.
                        tempoParaAgir = 0;
                        if (numGolpesLevados >= NUM_GOLPES_PARA_MORRER)
                        {
                            morrendoDeVez = true;
                        }
                    }
                }

                // The hurt state ends 1.5 seconds after the last hit. Move flags clear, and the
                // queue loses its head and gains a Parado in front, so [Dash, Fogo] becomes
                // [Parado, Fogo].
                if (((inicioRecuperacao + 1.5f) < gameTime.TotalGameTime.TotalSeconds) && (recuperacao))
                {
                    recuperacao = false;
                    soltouFogo = false;
                    soltouTerremoto = false;
                    isMovimentando = false;
                    isFinalMovimentando = false;
                    executandoAnimacao = false;
                    // Rewinding these clips makes an interrupted move replay from its first frame.
                    foreach (string nome in new[] { "dash1", "dash2", "fogo", "soco_terremoto" })
                    {
                        base.Animacoes.animacoes[nome].Reset = true;
                    }
                    List<AnimacoesDonzie> __listaAnimacoes = new List<AnimacoesDonzie>();
                    __listaAnimacoes.Add(AnimacoesDonzie.Parado);
                    if (listaAnimacoes.Count > 0)
                    {
                        listaAnimacoes.RemoveAt(0);
                        foreach (AnimacoesDonzie a in listaAnimacoes)
                        {
                            __listaAnimacoes.Add(a);
                        }
                    }
                    listaAnimacoes.Clear();
                    listaAnimacoes = __listaAnimacoes;
                }

                if (__isPulando)
                {
                    Console.WriteLine(Posicao);
                }
            }

            {
                #region Controle de efeitos

                //efeitos
                int count = efeitosPoderes.Count;
                // This block runs even during death. After each removal, i is set to -1 and count
                // is lowered, so the scan restarts at index 0; flagged entries at indices 1 and 3
                // of 5 are removed in two passes.
                for (int i = 0; i < count; i++)
                {
                    if (efeitosPoderes[i].destruir)
                    {
                        efeitosPoderes.RemoveAt(i);
                        count--; i = -1;
                    }
                }

                foreach (Especial e in efeitosPoderes)
                {
                    e.Update(gameTime);

                    // Effects beyond X ±500 are flagged here and removed by the next frame's scan.
                    if ((e.Posicao.X < -500) || (e.Posicao.X > 500))
                    {
                        e.destruir = true;
                    }

                }

                #endregion
            }

        }

        public void GerarTempoParaAgir(GameTime gameTime)
        {
            // Schedules the next move at the current time plus Randomico.Entre(0, 1.0f) seconds;
            // every finishing move calls this.
            tempoParaAgir = (float)gameTime.TotalGameTime.TotalSeconds + ZenmeVel.Util.Randomico.Entre(0, 1.0f);
            agil = false;
        }

        /// <summary>
        /// Three phases, re-entered each frame: play dash1 to its end, slide until a screen bound,
        /// then play dash2 and pop the queue.
        /// </summary>
        private void UpdateDash(GameTime gameTime)
        {
            executandoAnimacao = true;
            base.Animacoes.animacaoAtual = "dash1";
            if (!base.Animacoes.AnimacaoAtual.Finalizada)
            {
                base.Animacoes.Update(gameTime);
                return;
            }
            if (isMovimentando && !isFinalMovimentando)
            {

                // The dash sound starts only if it is not already playing, so it is not restarted
                // every frame.
                if (Sons.donzie_dash.State != SoundState.Playing)
                    Sons.TocarSomCenario(Sons.donzie_dash);

                Vector2 __posicao = Posicao;

                // Slides at 12 × 8 = 96 px/s, about 1.6 pixels per 1/60 s step; moving left stops
                // at X 20, moving right once X + 32 reaches 140.
                if ((Orientacao == SpriteEffects.None) && (Posicao.X > 20))
                {
                    __posicao.X -= Velocidade.X * 8 * (float)gameTime.ElapsedGameTime.TotalSeconds;
                }
                else if ((Orientacao == SpriteEffects.FlipHorizontally) && ((Posicao.X + __corpo.Width) < 140))
                {
                    __posicao.X += Velocidade.X * 8 * (float)gameTime.ElapsedGameTime.TotalSeconds;
                }
                else isFinalMovimentando = true;

                Posicao = __posicao;
            }
            else
            {
                base.Animacoes.animacaoAtual = "dash2";
                if (!base.Animacoes.AnimacaoAtual.Finalizada)
                {
                    base.Animacoes.Update(gameTime);
                }
                else
                {
                    // Reset acts on AnimacaoAtual, so each clip is made current before it is
                    // reset.
                    base.Animacoes.animacaoAtual = "dash2";
                    base.Animacoes.AnimacaoAtual.Reset = true;
                    base.Animacoes.animacaoAtual = "dash1";
                    base.Animacoes.AnimacaoAtual.Reset = true;

                    listaAnimacoes.RemoveAt(0);
                    isMovimentando = false;
                    isFinalMovimentando = false;
                    executandoAnimacao = false;
                    GerarTempoParaAgir(gameTime);
                }
            }

        }

        private void UpdateFogo(GameTime gameTime)
        {
            executandoAnimacao = true;
            base.Animacoes.animacaoAtual = "fogo";
            if (!base.Animacoes.AnimacaoAtual.Finalizada)
            {
                base.Animacoes.Update(gameTime);

                // The volley waits for frame 3, and soltouFogo allows only one volley per cast.
                if ((!soltouFogo) && (base.Animacoes.AnimacaoAtual.FrameAtual >= 3))
                {

                    // The side shots add ±0.125 to the normalised Y without renormalising, so a
                    // player straight left gives velocities (-60, 0), (-60, 7.5) and (-60, -7.5).
                    Vector2 direcao = jogador.Posicao - Posicao;
                    direcao.Normalize();
                    Vector2 direcao2 = direcao; direcao2.Y += 0.125f;
                    Vector2 direcao3 = direcao; direcao3.Y -= 0.125f;
                    SpriteEffects ori = SpriteEffects.None;

                    // Fireballs take the opposite flip from the boss; BolaFogo offsets its hitbox
                    // by that flip.
                    if (Orientacao == SpriteEffects.None)
                    {
                        ori = SpriteEffects.FlipHorizontally;
                    }
                    else
                    {
                        ori = SpriteEffects.None;
                    }

                    BolaFogo b = new BolaFogo(camera, Posicao, (direcao * 60), ori);
                    BolaFogo b2 = new BolaFogo(camera, Posicao, (direcao2 * 60), ori);
                    BolaFogo b3 = new BolaFogo(camera, Posicao, (direcao3 * 60), ori);
                    efeitosPoderes.Add(b);
                    efeitosPoderes.Add(b2);
                    efeitosPoderes.Add(b3);
                    Sons.TocarSomCenario(Sons.donzie_fogo2);
                    soltouFogo = true;

                }
            }
            else
            {
                // When fogo ends, the clip is rewound, the move popped, soltouFogo cleared and the
                // next move scheduled.
                base.Animacoes.AnimacaoAtual.Reset = true;
                listaAnimacoes.RemoveAt(0);
                soltouFogo = false;
                executandoAnimacao = false;
                GerarTempoParaAgir(gameTime);
            }
        }

        /// <summary>
        /// Plays parado once through, then pops the queue and schedules the next move.
        /// </summary>
        private void UpdateParado(GameTime gameTime)
        {
            executandoAnimacao = true;
            base.Animacoes.animacaoAtual = "parado";
            if (!base.Animacoes.AnimacaoAtual.Finalizada)
            {
                base.Animacoes.Update(gameTime);
                return;
            }
            base.Animacoes.AnimacaoAtual.Reset = true;
            listaAnimacoes.RemoveAt(0);
            GerarTempoParaAgir(gameTime);
            executandoAnimacao = false;
        }

        private void UpdatePulo(GameTime gameTime)
        {
            executandoAnimacao = true;
            // The first call sets up the arc: x1 lies 10 pixels ahead in the facing direction, and
            // since ym is always 10 below Y, b = √(4 × -0.5 × -10) = √20 ≈ 4.47.
            if (!inicializouVariaveisPulo)
            {
                x0 = Posicao.X;
                if (Orientacao == SpriteEffects.None)
                {
                    x1 = x0 - 10;
                }
                else
                {
                    x1 = x0 + 10;
                }
                ym = Posicao.Y + 10;
                c = Posicao.Y;
                a = -0.5f;
                b = (float)Math.Sqrt(4 * a * (Posicao.Y - ym));

                __isPulando = true;
                inicializouVariaveisPulo = true;

                Console.WriteLine(a + " " + b + " " + c + " " + Posicao.Y + " " + x0);
            }

            // The arc starts only after pulo1 has played through.
            base.Animacoes.animacaoAtual = "pulo1";
            if (!base.Animacoes.AnimacaoAtual.Finalizada)
            {
                base.Animacoes.Update(gameTime);
                return;
            }

            Vector2 __posicao = Posicao;

            if (Orientacao == SpriteEffects.None)
            {
                __posicao.X -= Velocidade.X * 0.002f * (float)gameTime.ElapsedGameTime.TotalSeconds;
            }
            else
            {
                __posicao.X += Velocidade.X * 0.002f * (float)gameTime.ElapsedGameTime.TotalSeconds;
            }


            // Y is recomputed from the quadratic at the new X each frame rather than integrated.
            __posicao.Y = a * __posicao.X * __posicao.X + b * __posicao.X + c;
            Posicao = __posicao;

            // pulo2 takes over once |X| passes the midpoint of |x0| and |x1|.
            if (Math.Abs(Posicao.X) >= (Math.Abs(x0) + Math.Abs(x1)) / 2.0)
            {
                base.Animacoes.animacaoAtual = "pulo2";
                if (!base.Animacoes.AnimacaoAtual.Finalizada)
                {
                    base.Animacoes.Update(gameTime);
                }
            }
            // Reaching x1 rewinds both clips, pops the move and clears the jump flags, so gravity
            // and collision resume.
            if (((Orientacao == SpriteEffects.None) && (Posicao.X <= x1)) ||
                ((Orientacao == SpriteEffects.FlipHorizontally) && (Posicao.X >= x1)))
            {
                base.Animacoes.animacaoAtual = "pulo1";
                base.Animacoes.AnimacaoAtual.Reset = true;
                base.Animacoes.animacaoAtual = "pulo2";
                base.Animacoes.AnimacaoAtual.Reset = true;

                listaAnimacoes.RemoveAt(0);
                GerarTempoParaAgir(gameTime);
                __isPulando = false;
                inicializouVariaveisPulo = false;
                executandoAnimacao = false;
            }
        }

        private void UpdateSocoTerremoto(GameTime gameTime)
        {
            executandoAnimacao = true;
            base.Animacoes.animacaoAtual = "soco_terremoto";
            if (!base.Animacoes.AnimacaoAtual.Finalizada)
            {
                base.Animacoes.Update(gameTime);

                // At frame 5, once per cast, two Terremoto effects spawn at Y 128: one at the
                // hitbox left minus 51 with -40 and no flip, one at its right edge with 40 and
                // FlipHorizontally.
                if ((!soltouTerremoto) && (base.Animacoes.AnimacaoAtual.FrameAtual >= 5))
                {
                    Vector2 posicao = Posicao; posicao.X = __corpo.Left - 51; posicao.Y = 128;
                    Vector2 posicao2 = Posicao; posicao2.X = __corpo.Right; posicao2.Y = 128;
                    Terremoto b = new Terremoto(camera, posicao, -40.0f, SpriteEffects.None);
                    Terremoto b2 = new Terremoto(camera, posicao2, 40.0f, SpriteEffects.FlipHorizontally);
                    efeitosPoderes.Add(b);
                    efeitosPoderes.Add(b2);
                    Sons.TocarSomCenario(Sons.donzie_impacto);
                    soltouTerremoto = true;

                }
            }
            else
            {
                base.Animacoes.AnimacaoAtual.Reset = true;
                listaAnimacoes.RemoveAt(0);
                GerarTempoParaAgir(gameTime);
                soltouTerremoto = false;
                executandoAnimacao = false;
            }
        }

        /// <summary>
        /// Loops dano; used both in the hurt state and in the first phase of death.
        /// </summary>
        private void UpdateDano(GameTime gameTime)
        {
            base.Animacoes.animacaoAtual = "dano";
            base.Animacoes.Update(gameTime);

        }

        #region Colisao

        /// <summary>
        /// Resolves each overlap by its size: wider than tall means a vertical hit, taller than
        /// wide a side hit, and an exactly square overlap moves nothing.
        /// </summary>
        public void ColidirComTiles(Mapa mapa)
        {
            bool foiColisao = false;

            for (int i = 0; i < mapa.corposColisao.Count; i++)
            {
                if (__corpo.Intersects(mapa.corposColisao[i]))
                {
                    Vector2 dimensaoColisao = getDiferencaRetangulo(__corpo, mapa.corposColisao[i]);
                    Vector2 __posicao = Posicao;
                    Vector2 __velocidade = Velocidade;

                    // Landing, when Posicao.Y is above the tile top; the boss is lifted by the
                    // overlap height only if not already grounded, so a 32 × 3 overlap lifts it 3
                    // pixels.
                    if (dimensaoColisao.X > dimensaoColisao.Y && Posicao.Y < mapa.corposColisao[i].Y)
                    {
                        if (!isPlataforma)
                        {
                            __posicao.Y -= dimensaoColisao.Y;

                            isPlataforma = true;

                            if (podeAtivarEfeitoQueda)
                            {
                                podeAtivarEfeitoQueda = false;
                            }
                        }

                        foiColisao = true;
                        isPulando = false;
                    }
                    else if (dimensaoColisao.X > dimensaoColisao.Y && Posicao.Y > mapa.corposColisao[i].Y)
                    {
                        // Ceiling: pushed down one pixel past the overlap, and upward speed is
                        // cancelled while rising.
                        __posicao.Y += dimensaoColisao.Y + 1;

                        if (puloSubindo)
                        {
                            __velocidade.Y = 0;
                        }
                    }
                    else if (dimensaoColisao.Y > dimensaoColisao.X)
                    {
                        // Side hit: pushed away from the tile centre by the overlap width.
                        if (__corpo.Center.X < mapa.corposColisao[i].Center.X) { __posicao.X -= dimensaoColisao.X; }
                        else { __posicao.X += dimensaoColisao.X; }
                    }

                    // Position is floored after each correction; __corpo does not move inside the
                    // loop, so later tiles are measured against the same box.
                    Posicao = TransformarParaInteiro(__posicao);
                    Velocidade = __velocidade;
                }
            }

            // isPlataforma stays true only if a landing happened in this call; a ceiling or wall
            // hit alone clears it.
            if (!foiColisao)
            {
                isPlataforma = false;
            }

        }

        /// <summary>
        /// Returns overlap width and height: (0, 0, 32, 38) against (20, 30, 16, 16) gives (12, 8).
        /// Rectangles that do not overlap give a negative component, so it is called only after
        /// Intersects.
        /// </summary>
        private Vector2 getDiferencaRetangulo(Rectangle rectA, Rectangle rectB)
        {
            int topo = Math.Max(rectA.Top, rectB.Top);
            int baixo = Math.Min(rectA.Bottom, rectB.Bottom);
            int esquerda = Math.Max(rectA.Left, rectB.Left);
            int direita = Math.Min(rectA.Right, rectB.Right);

            return new Vector2(direita - esquerda, baixo - topo);
        }

        #endregion

        #region Fisica

        protected void Gravidade(GameTime gameTime)
        {
            float delta = (float)gameTime.ElapsedGameTime.TotalSeconds;
            Vector2 __posicao = Posicao;
            Vector2 __velocidade = Velocidade;

            // The clamp comes before the step, so the speed used lies in -190 to 140, though the
            // updated value can exceed it until the next call.
            if (__velocidade.Y < -190) { __velocidade.Y = -190; }
            else if (__velocidade.Y > 140) { __velocidade.Y = 140; }

            // The fall adds a constant 40 px/s to the speed; with speed 100 and a 0.02 s step the
            // boss drops (40 + 100) × 0.02 = 2.8 pixels.
            __posicao.Y += (40 * delta + __velocidade.Y * delta);
            __velocidade.Y += Constantes.Gravidade * delta * Peso * 1.5f;

            // A speed of exactly zero counts as rising.
            if (__velocidade.Y > 0)
            {
                puloSubindo = false;
                puloCaindo = true;
            }
            else
            {
                puloSubindo = true;
                puloCaindo = false;
            }

            Posicao = TransformarParaInteiro(__posicao);
            Velocidade = __velocidade;
        }

        /// <summary>
        /// Sets an upward speed and clears isPlataforma, so Gravidade is no longer skipped on the
        /// next update.
        /// </summary>
        public void AplicarImpulsoVertical(float forca)
        {
            Vector2 __velocidade = Velocidade;
            __velocidade.Y = -forca;
            Velocidade = __velocidade;
            isPlataforma = false;
        }

        #endregion

        /// <summary>
        /// Floors both components, so (3.7, -1.2) becomes (3, -2).
        /// </summary>
        private Vector2 TransformarParaInteiro(Vector2 valor)
        {
            valor.X = (int)Math.Floor(valor.X);
            valor.Y = (int)Math.Floor(valor.Y);

            return valor;
        }

        public override void Draw(GameTime gameTime)
        {

            // From 0.35 s into the hurt state the colour alternates between white and fully
            // transparent every 0.1 s; otherwise it is white.
            if (recuperacao && (inicioRecuperacao + 0.35 < gameTime.TotalGameTime.TotalSeconds))
            {
                if ((pisca) && (gameTime.TotalGameTime.TotalSeconds > ultimoPisca + 0.1))
                {
                    cor = Color.White;
                    ultimoPisca = (float)gameTime.TotalGameTime.TotalSeconds;
                    pisca = false;
                }
                else if (gameTime.TotalGameTime.TotalSeconds > ultimoPisca + 0.1)
                {
                    cor = new Color(0, 0, 0, 0);
                    ultimoPisca = (float)gameTime.TotalGameTime.TotalSeconds;
                    pisca = true;
                }
            }
            else
            {
                if (cor != Color.White) cor = Color.White;
            }

            Vector2 posicaoDraw = new Vector2();
            posicaoDraw.X = (int)Math.Floor(Posicao.X);
            posicaoDraw.Y = (int)Math.Floor(Posicao.Y);

            base.Animacoes.Draw(posicaoDraw, Orientacao, cor);

            if (Constantes.DebugAtivo)
            {
                Debug.RenderRectangle(camera, __corpo, null);
            }

            // Effects are drawn after the boss and its debug box.
            foreach (Especial e in efeitosPoderes)
            {
                e.Draw(gameTime);
            }

        }
    }
}
