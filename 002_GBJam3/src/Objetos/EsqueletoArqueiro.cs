/*
 * Runs a skeleton archer enemy that patrols back and forth around an anchor point until the
 * player's body enters a rectangle projected in front of it. It then faces the player, waits a
 * random 1–2 seconds, plays a shooting animation and spawns one enemy projectile partway through
 * it. UpdateInimigo runs each frame: it rebuilds the vision rectangle from the current facing,
 * picks a mode, moves or attacks, chooses the animation via UpdateAnimacoes, then handles death.
 * Death comes from the player's hit box or from a player or reflected projectile; one second after
 * the death animation ends, Morreu is set and the level spawns an item.
 */
using ZenmeVel;
using ZenmeVel.Sprites.Animacao;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace GBJam3.Objetos
{
    public class EsqueletoArqueiro : BaseInimigo
    {
        //--- ATAQUE INIMIGO ---//
        private int raioDeslocamento = 32;
        /// <summary>
        /// Used only by the constructor to lift the spawn point: 25 - 13 = 12 pixels up.
        /// </summary>
        private int alturaSprite = 25;

        /// <summary>
        /// Anchor of the patrol; the archer turns back once its body passes 32 pixels either side
        /// of it. It is moved by ledge handling and when leaving attack mode.
        /// </summary>
        private Vector2 posicaoSentinela;
        private ModoInimigo modo;

        private Rectangle campoVisao;  //campo focal
        /// <summary>
        /// The 112x52 vision rectangle is re-placed every frame relative to the body's center and
        /// the current facing.
        /// </summary>
        private int larguraCampoVisao = 112; //7blocos
        private int alturaCampoVisao = 52;

        private bool atacando;
        /// <summary>
        /// True from the moment the shot timer expires until the "atirando" animation finishes;
        /// while it is set, the archer stays in attack mode even if the player leaves sight.
        /// </summary>
        private bool atirar;

        private Vector2 pTemp;
        private ModoInimigo modoAnterior;

        /// <summary>
        /// Requests a fresh random delay on the next attack frame; it is set when a shot starts and
        /// on every patrol frame.
        /// </summary>
        private bool gerarRandAtaque;
        /// <summary>
        /// Limits each shooting animation to a single spawned projectile.
        /// </summary>
        private bool atirou;
        /// <summary>
        /// Absolute game time, in seconds, after which the next shot may start.
        /// </summary>
        private float tempoProximoAtaque;
        private bool somDoTiro;

        public EsqueletoArqueiro(GBJam3.Cenas.BaseLevel level, Camera camera, Jogador jogador, Vector2 posicao)
            : base(level, camera, jogador)
        {
            posicao.Y -= (alturaSprite - 13);

            Posicao = posicao;
            posicaoSentinela = posicao;
            modo = ModoInimigo.Sentinela;
            InicializarAnimacoes();
            // Patrol speed of 12 pixels per second, starting to the right.
            Velocidade.X = 12;
            campoVisao = new Rectangle((int)posicao.X, (int)posicao.Y, larguraCampoVisao, alturaCampoVisao);
        }

        private void InicializarAnimacoes()
        { 
            // The string keys registered here are looked up by UpdateInimigo and UpdateAnimacoes,
            // so renaming one means changing every lookup.
            var gerenciador = new GerenciadorDeAnimacao(camera);
            
            //ANDANDO
            var andando = new Animacao(Util.Texturas.t_objetos, Util.Texturas.arqueiro_walk, 10, 6, 37, 28);
            andando.IsLoop = true;
            gerenciador.AddAnimacao(andando, "andando");

            //PREPARA
            var prepara = new Animacao(Util.Texturas.t_objetos, Util.Texturas.arqueiro_prepara, 15, 6, 37, 28);
            // Non-looping so that Finalizada becomes true, which switches a standing archer from
            // "prepara" to "parado".
            prepara.IsLoop = false;
            gerenciador.AddAnimacao(prepara, "prepara");

            //PARADO
            var parado = new Animacao(Util.Texturas.t_objetos, Util.Texturas.arqueiro_idle, 10, 5, 37, 28);
            parado.IsLoop = true;
            gerenciador.AddAnimacao(parado, "parado");

            //ATACANDO
            var atirando = new Animacao(Util.Texturas.t_objetos, Util.Texturas.arqueiro_ataca, 15, 10, 37, 28);
            atirando.IsLoop = false;
            gerenciador.AddAnimacao(atirando, "atirando");

            //MORRENDO
            var morrendo = new Animacao(Util.Texturas.t_objetos, Util.Texturas.arqueiro_morte, 15, 14, 37, 28);
            morrendo.IsLoop = false;
            gerenciador.AddAnimacao(morrendo, "morrendo");

            gerenciador.animacaoAtual = "andando";

            Animacoes = gerenciador;
        }

        public override void UpdateInimigo(GameTime gameTime)
        {
            // Captures the mode before this frame's decision so that an attack-to-patrol
            // transition can be detected below.
            modoAnterior = modo;

            //gerando campo de visao
            if (Orientacao == SpriteEffects.None)
            {
                // Facing right, the rectangle starts 20 pixels behind the center and reaches 92
                // ahead: a center of 100 covers 80 to 192.
                campoVisao.X = Corpo.Center.X - 20;
                campoVisao.Y = (int)Posicao.Y - 16;
            }
            else
            {
                // Mirrored for facing left: a center of 100 gives X = 100 - 112 + 20 = 8, covering
                // 8 to 120.
                campoVisao.X = Corpo.Center.X - larguraCampoVisao + 20;
                campoVisao.Y = (int)Posicao.Y - 16;
            }

            campoVisao.Width = larguraCampoVisao;
            campoVisao.Height = alturaCampoVisao;

            if (campoVisao.Intersects(jogador.Corpo))
            {
                modo = ModoInimigo.Ataque;
            }
            else if (!atirar)
            {
                modo = ModoInimigo.Sentinela;
                gerarRandAtaque = true;

                // Rearms the wind-up animation so it plays again the next time the archer stops.
                if (Animacoes.animacoes["prepara"].Finalizada)
                {
                    Animacoes.animacoes["prepara"].Reset = true;
                }
            }

            //-----Modo Sentinela-----//
            if (modo != modoAnterior && modoAnterior == ModoInimigo.Ataque)
            {
                //configurando parametros entre modos
                posicaoSentinela = Posicao;

                // Velocity is left untouched during attack, so its sign may disagree with the
                // facing; this makes patrol resume in the direction last faced.
                if (Orientacao == SpriteEffects.None && Velocidade.X < 0)
                    Velocidade.X *= -1;
                else if (Orientacao == SpriteEffects.FlipHorizontally && Velocidade.X > 0)
                    Velocidade.X *= -1;
            }

            // Atualiza posicao
            pTemp = Posicao;

            // Frame-rate independent movement: at 12 px/s and 1/60 s per frame, the step is 0.2
            // pixels.
            if (modo == ModoInimigo.Sentinela && !morrendo)
            {
                pTemp.X += Velocidade.X * (float)gameTime.ElapsedGameTime.TotalSeconds;
                Posicao = pTemp;

                // With an anchor at 200, direction flips when the right edge passes 232 or the
                // left edge drops below 168.
                if (Corpo.Right > posicaoSentinela.X + raioDeslocamento || Corpo.Left < posicaoSentinela.X - raioDeslocamento)
                    Velocidade.X *= -1;

                //Colisoes com o cenario
                for (int i = 0; i < ColisoesLevel.Count; i++)
                {
                    if (Corpo.Intersects(ColisoesLevel[i]))
                    {
                        // This handles only blocks whose top lies below the body's top, i.e. the
                        // ground under it; overhanging an edge of that block means walking off a
                        // ledge.
                        if (Corpo.Y < ColisoesLevel[i].Y)
                        {
                            if (Corpo.Right > ColisoesLevel[i].Right)
                            {
                                if (Velocidade.X > 0)
                                    Velocidade.X *= -1;

                                // Moves the anchor so that its right limit equals the current
                                // right edge, keeping the patrol on the block.
                                posicaoSentinela.X = Corpo.Right - raioDeslocamento;
                            }
                            else if (Corpo.Left < ColisoesLevel[i].Left)
                            {
                                if (Velocidade.X < 0)
                                    Velocidade.X *= -1;

                                posicaoSentinela.X = Corpo.Left + raioDeslocamento;
                            }
                        }
                    }
                }

                // Facing follows the sign of the velocity, which is why the vision rectangle flips
                // with patrol direction.
                if (Velocidade.X < 0)
                    Orientacao = SpriteEffects.FlipHorizontally;
                else
                    Orientacao = SpriteEffects.None;
            }

            //-----Modo Ataque-----//
            else if (modo == ModoInimigo.Ataque && !morrendo)
            {
                // Draws the delay once per attack cycle, 1 to 2 seconds from now.
                if (gerarRandAtaque && !atirar)
                {
                    gerarRandAtaque = false;
                    tempoProximoAtaque = (float)gameTime.TotalGameTime.TotalSeconds + ZenmeVel.Util.Randomico.Entre(1f, 2f);
                }

                // Positive when the player's center lies to the left of the archer's.
                float jogadorLeft = Corpo.Center.X - jogador.Corpo.Center.X;

                // The facing is not changed while the finished shooting animation has not yet been
                // reset.
                if (jogadorLeft > 0 && !Animacoes.animacoes["atirando"].Finalizada)
                {
                    Orientacao = SpriteEffects.FlipHorizontally;
                }
                else if (!Animacoes.animacoes["atirando"].Finalizada)
                {
                    Orientacao = SpriteEffects.None;
                }

                //ATIRAR
                if (gameTime.TotalGameTime.TotalSeconds > tempoProximoAtaque && !atirar)
                {
                    gerarRandAtaque = true;
                    atirar = true;
                    Util.Sons.TocarSomCenario(Util.Sons.arqueiro_ataque);
                }
                // The projectile spawns once the animation is past frame 5, at 25 pixels right of
                // Posicao when facing right, or at Posicao.X when facing left.
                if (Animacoes.animacoes["atirando"].FrameAtual > 5 && !atirou)
                {
                    atirou = true;
                    if (Orientacao == SpriteEffects.None)
                    {
                        level.tiros.Add(new Tiro(level.mapa.corposColisao, camera, TipoTiro.Inimigo, DirecaoTiro.Direita, new Vector2(Posicao.X + 25, Posicao.Y + 10), gameTime));
                    }
                    else
                    {
                        level.tiros.Add(new Tiro(level.mapa.corposColisao, camera, TipoTiro.Inimigo, DirecaoTiro.Esquerda, new Vector2(Posicao.X, Posicao.Y + 10), gameTime));
                    }
                }
                // Ends the cycle; gerarRandAtaque was already set when the shot began, so the next
                // attack frame draws a new delay.
                if (Animacoes.animacoes["atirando"].Finalizada && atirar)
                {
                    atirar = false;
                    atirou = false;
                    Animacoes.animacoes["atirando"].Reset = true;
                }
            }

            //Atualiza Animacao
            UpdateAnimacoes(gameTime);

            //Perde Vida
            if (jogador.IsHit && jogador.CorpoHit.Intersects(Corpo) && !morrendo)
            {
                // The player's attack hit box touching the body starts the death sequence.
                morrendo = true;
                Util.Sons.TocarSomCenario(Util.Sons.arqueiro_morte);
            }

            if (morrendo && Animacoes.animacoes["morrendo"].Finalizada)
            {
                //pausa para animacao de morrer terminar
                if (morrido == 0)
                    morrido = (float)gameTime.TotalGameTime.TotalSeconds;

                // This waits one extra second after the death animation completes.
                if (gameTime.TotalGameTime.TotalSeconds > morrido + 1)
                {
                    Morreu = true;
                    level.GerarItemInimigo(new Vector2(Corpo.Left, Corpo.Top));
                }
            }

            // Recorded after UpdateAnimacoes, so on the next frame it holds this frame's position,
            // letting "standing still" be detected.
            posicaoAnterior = Posicao;

            //Colisões com tiros do jogador
            for (int i = 0; i < level.tiros.Count; i++)
            {
                if (Corpo.Intersects(level.tiros[i].Corpo))
                {
                    // Only player shots or reflected shots kill; the archer's own unreflected
                    // shots pass through.
                    if (level.tiros[i].rebatido == true || level.tiros[i].tipo == TipoTiro.Jogador)
                    {
                        if (!morrendo)
                        {
                            GBJam3.Util.Sons.kelda_tiro_impacto.Play();
                            GBJam3.Util.Sons.TocarSomCenario(Util.Sons.arqueiro_morte);
                            morrendo = true;
                            // The projectile is consumed only when it kills, not when the archer
                            // is already dying.
                            level.tiros[i].Remover = true;
                            AdicionarEfeitoFeedbackTiro(level.tiros[i].Corpo);
                        }
                    }
                }
            }
        }

        Vector2 posicaoAnterior;
        string animacao;
        private bool morrendo;
        private float morrido = 0;

        private void UpdateAnimacoes(GameTime gameTime)
        {
            // Priority runs: shooting first, then standing still ("prepara" until it finishes,
            // then "parado"), otherwise walking; dying overrides them all.
            animacao = "andando";

            if (atirar && modo == ModoInimigo.Ataque)
            {
                animacao = "atirando";
            }
            else if (Posicao == posicaoAnterior && Animacoes.animacoes["prepara"].Finalizada)
            {
                animacao = "parado";
            }
            else if (Posicao == posicaoAnterior && !Animacoes.animacoes["prepara"].Finalizada)
            {
                animacao = "prepara";
            }

            if (morrendo)
            {
                animacao = "morrendo";
            }

            Animacoes.animacaoAtual = animacao;
            Animacoes.Update(gameTime);
        }

        public override void Draw(GameTime gameTime)
        {
            Animacoes.Draw(Posicao, Orientacao);

            if (Util.Constantes.DebugAtivo)
            {
                // Debug overlay of the body and the vision rectangle.
                Util.Debug.RenderRectangle(camera, Corpo, null);
                Util.Debug.RenderRectangle(camera, campoVisao, null);
                if (atacando)
                {
                    Util.Debug.RenderRectangle(camera, CorpoAtaque, null);
                }
            }
        }
    }
}
