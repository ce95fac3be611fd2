/*
 * Skeleton enemy that patrols around a sentinel point and switches to chasing and striking the
 * player when the player's body enters a vision rectangle. Each UpdateInimigo call places the
 * vision rectangle for the current mode, picks the mode and moves the skeleton. It then chooses
 * the animation and checks shots and the player's hit box for a kill. After the death animation
 * ends it waits one second, sets Morreu and asks the level to spawn an item. The batendo
 * animation's frame counter sets both the attack hitbox window and when the attack state is reset.
 */
using System;
using ZenmeVel;
using ZenmeVel.Sprites;
using ZenmeVel.Sprites.Animacao;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using GBJam3.Util;
using GBJam3.Cenas;

namespace GBJam3.Objetos
{
    public class Esqueleto : BaseInimigo
    {
        /// <summary>
        /// Center of the patrol. The body turns back once it is more than raioDeslocamento pixels
        /// past this X on either side.
        /// </summary>
        private Vector2 posicaoSentinela;
        private ModoInimigo modo;
        private int raioDeslocamento = 32;
        private Rectangle campoVisao;
        private int alturaSprite = 25;
        private int larguraCampoVisao = 80;
        private int alturaCampoVisao = 48;

        /// <summary>
        /// Private flag, set when the player is in striking range. The inherited Atacando is set
        /// separately, from the animation actually chosen.
        /// </summary>
        private bool atacando = false;
        private Vector2 pTemp;
        private ModoInimigo modoAnterior;
        /// <summary>
        /// Makes the attack sound play once per swing until the attack state is reset.
        /// </summary>
        private bool tocouSomAtaque;

        /// <summary>
        /// Game time in seconds at which the death animation was first seen finished; 0 means it
        /// has not been recorded yet.
        /// </summary>
        private float morrido;
        private bool morrendo;
        private string animacao;
        /// <summary>
        /// Position at the end of the last update, compared with the current one to choose the idle
        /// animation.
        /// </summary>
        private Vector2 posicaoAnterior;

        public Esqueleto(BaseLevel level, Camera camera, Jogador jogador, Vector2 posicao)
            : base(level, camera, jogador)
        {
            // Lifts the spawn point by alturaSprite - 15 = 10 px, so a spawn Y of 100 becomes 90.
            posicao.Y -= (alturaSprite - 15);
            Posicao = posicao;
            posicaoSentinela = posicao;
            modo = ModoInimigo.Sentinela;
            InicializarAnimacoes();
            // Units per second, because movement multiplies it by elapsed seconds. Its sign gives
            // the patrol direction.
            Velocidade.X = 12;
            // This is only the starting rectangle; every update moves and resizes it for the
            // current mode.
            campoVisao = new Rectangle((int)posicao.X, (int)posicao.Y, larguraCampoVisao, alturaCampoVisao);
        }

        private void InicializarAnimacoes()
        {
            GerenciadorDeAnimacao animacoes = new GerenciadorDeAnimacao(camera);
            Animacao andando = new Animacao(Texturas.t_objetos, Texturas.esqueleto_walk, 10, 6, 37, 26);
            andando.IsLoop = true;
            animacoes.AddAnimacao(andando, "andando");
            Animacao batendo = new Animacao(Texturas.t_objetos, Texturas.esqueleto_hit, 20, 10, 37, 26);
            batendo.IsLoop = false;
            animacoes.AddAnimacao(batendo, "batendo");
            Animacao parado = new Animacao(Texturas.t_objetos, Texturas.esqueleto_idle, 10, 7, 37, 26);
            parado.IsLoop = true;
            animacoes.AddAnimacao(parado, "parado");
            Animacao morrendo = new Animacao(Texturas.t_objetos, Texturas.esqueleto_morte, 12, 10, 37, 26);
            morrendo.IsLoop = false;
            animacoes.AddAnimacao(morrendo, "morrendo");
            animacoes.animacaoAtual = "andando";
            Animacoes = animacoes;
        }

        public override void UpdateInimigo(GameTime gameTime)
        {
            // Remembered so that leaving attack mode can be detected after the mode is recomputed
            // below.
            modoAnterior = modo;
            if(modo == ModoInimigo.Sentinela)
            {
                // In patrol the view reaches mostly ahead. With body center X = 100, facing right
                // covers X 80 to 160, and facing left covers 40 to 120. Both start 16 px above
                // Posicao and are 48 px tall.
                if(Orientacao == SpriteEffects.None)
                {
                    campoVisao.X = Corpo.Center.X - 20;
                    campoVisao.Y = (int)Posicao.Y - 16;
                }
                else
                {
                    campoVisao.X = Corpo.Center.X - larguraCampoVisao + 20;
                    campoVisao.Y = (int)Posicao.Y - 16;
                }
                campoVisao.Width = larguraCampoVisao;
                campoVisao.Height = alturaCampoVisao;
            }
            else if(modo == ModoInimigo.Ataque)
            {
                // In attack the rectangle doubles to 160 by 64 and no longer depends on facing, so
                // the player must leave a larger area before the skeleton gives up.
                campoVisao.X = (int)(Posicao.X - 64);
                campoVisao.Y = (int)Posicao.Y - 32;
                campoVisao.Width = larguraCampoVisao * 2;
                campoVisao.Height = alturaCampoVisao + 16;
            }

            // The mode is worked out again every frame, purely from this overlap.
            if (campoVisao.Intersects(jogador.Corpo))
            {
                modo = ModoInimigo.Ataque;
            }
            else
            {
                modo = ModoInimigo.Sentinela;
            }

            // On dropping out of attack, the patrol re-centers on where the skeleton now stands
            // instead of walking back to its old spot.
            if(modo != modoAnterior && modoAnterior == ModoInimigo.Ataque)
            {
                posicaoSentinela = Posicao;
            }

            // Moves are built on this copy so that attack mode can cancel them before committing
            // them to Posicao.
            pTemp = Posicao;

            if (modo == ModoInimigo.Sentinela && morrendo == false)
            {
                // Moves first and checks bounds afterwards, so a reversal takes effect from the
                // next frame. At 12 units/s and 1/60 s a frame, that is 0.2 px per step.
                pTemp.X += Velocidade.X * (float)gameTime.ElapsedGameTime.TotalSeconds;
                Posicao = pTemp;

                if(Corpo.Right > posicaoSentinela.X + raioDeslocamento || Corpo.Left < posicaoSentinela.X - raioDeslocamento)
                {
                    Velocidade.X = Velocidade.X * -1;
                }

                for(int i=0;i<ColisoesLevel.Count;i++)
                {
                    // A collision rectangle whose top is below the body's top counts as ground
                    // underfoot. If the body hangs past its right edge, the skeleton turns left
                    // and the patrol is re-centered so its right bound sits at the body's right
                    // edge. The left edge is handled the same way in mirror, which keeps the
                    // patrol on the platform.
                    if (Corpo.Intersects(ColisoesLevel[i]) && Corpo.Y < ColisoesLevel[i].Y)
                    {
                        if (Corpo.Right > ColisoesLevel[i].Right)
                        {
                            if(Velocidade.X > 0)
                            {
                                Velocidade.X = Velocidade.X * -1;
                            }
                            posicaoSentinela.X = Corpo.Right - raioDeslocamento;
                        }
                        else if (Corpo.Left < ColisoesLevel[i].Left)
                        {
                            if (Velocidade.X < 0)
                            {
                                Velocidade.X = Velocidade.X * -1;
                            }
                            posicaoSentinela.X = Corpo.Left + raioDeslocamento;
                        }
                    }
                }

                // Facing always follows the sign of the patrol velocity.
                if (Velocidade.X < 0)
                {
                    Orientacao = SpriteEffects.FlipHorizontally;
                }
                else
                {
                    Orientacao = SpriteEffects.None;
                }
            }
            else if(modo == ModoInimigo.Ataque && morrendo == false)
            {
                // Positive means the skeleton is to the right of the player.
                float distanciaX = Corpo.Center.X - jogador.Corpo.Center.X;
                float distanciaY = Corpo.Center.Y - jogador.Corpo.Center.Y;

                // Within 15 px horizontally and 32 px vertically the skeleton stops and strikes.
                // Otherwise it chases toward the player at twice its patrol speed (24 units/s for
                // speed 12), but only while the strike animation is not finished. Math.Abs makes
                // the direction come from distanciaX, not from the sign of Velocidade.
                if (Math.Abs(distanciaX) < 15 && Math.Abs(distanciaY) < 32)
                {
                    atacando = true;
                    if (!tocouSomAtaque)
                    {
                        tocouSomAtaque = true;
                        Sons.TocarSomCenario(Sons.esqueleto_ataque);
                    }
                }
                else if (distanciaX > 0 && Animacoes.animacoes["batendo"].Finalizada == false)
                {
                    pTemp.X -= Math.Abs(Velocidade.X * 2) * (float)gameTime.ElapsedGameTime.TotalSeconds;
                    Orientacao = SpriteEffects.FlipHorizontally;
                }
                else if(Animacoes.animacoes["batendo"].Finalizada == false)
                {
                    pTemp.X += Math.Abs(Velocidade.X * 2) * (float)gameTime.ElapsedGameTime.TotalSeconds;
                    Orientacao = SpriteEffects.None;
                }

                // Cancels this frame's horizontal move if chasing would carry the body off a
                // platform edge. That means being past the right edge while the player is further
                // right, or past the left edge while the player is further left.
                for (int i = 0; i < ColisoesLevel.Count; i++)
                {
                    if (Corpo.Intersects(ColisoesLevel[i]) && Corpo.Y < ColisoesLevel[i].Y)
                    {
                        if ((Corpo.Right > ColisoesLevel[i].Right && distanciaX < 0) || (Corpo.Left < ColisoesLevel[i].Left && distanciaX > 0))
                        {
                            pTemp.X = Posicao.X;
                        }
                    }
                }

                Posicao = pTemp;

                // The strike hurts only on batendo frames 3 to 8, using the body box pushed 10 px
                // toward the facing side. Outside that window the box's corner is parked at -100,
                // -100 and its size is kept.
                if(atacando && Animacoes.animacoes["batendo"].FrameAtual > 2 && Animacoes.animacoes["batendo"].FrameAtual < 9)
                {
                    CorpoAtaque = Corpo;
                    if (Orientacao == SpriteEffects.None)
                    {
                        CorpoAtaque.X += 10;
                    }
                    else
                    {
                        CorpoAtaque.X -= 10;
                    }
                }
                else
                {
                    CorpoAtaque.X = -100;
                    CorpoAtaque.Y = -100;
                }
            }
            // Runs after Posicao is updated so that comparing it with posicaoAnterior reflects
            // this frame's movement.
            UpdateAnimacoes(gameTime);

            // Ends the attack when the strike animation has finished, or when back in patrol with
            // the strike mid-way. It clears the sound flag and asks the animation to reset for the
            // next swing.
            if((atacando && Animacoes.animacoes["batendo"].Finalizada) || (modo == ModoInimigo.Sentinela && Animacoes.animacoes["batendo"].FrameAtual != 0))
            {
                atacando = false;
                tocouSomAtaque = false;
                Animacoes.animacoes["batendo"].Reset = true;
            }

            // Any shot that is a player shot or was rebatido kills the skeleton and is flagged
            // Remover. The morrendo check makes only the first such shot in a frame count.
            for (int i = 0; i < level.tiros.Count; i++)
            {
                if(Corpo.Intersects(level.tiros[i].Corpo) && (level.tiros[i].rebatido || level.tiros[i].tipo == TipoTiro.Jogador) && morrendo == false)
                {
                    Sons.kelda_tiro_impacto.Play();
                    Sons.TocarSomCenario(Sons.esqueleto_morte);
                    morrendo = true;
                    level.tiros[i].Remover = true;
                    AdicionarEfeitoFeedbackTiro(level.tiros[i].Corpo);
                }
            }

            // The player's melee hit box kills the skeleton while the player's IsHit is true.
            if(jogador.IsHit == true && jogador.CorpoHit.Intersects(Corpo) == true && morrendo == false)
            {
                Sons.TocarSomCenario(Sons.esqueleto_morte);
                morrendo = true;
            }

            // The death time is recorded once, on the first frame the death animation is finished.
            // One second later Morreu is set and an item is generated once at the body's top-left
            // corner.
            if (morrendo && Animacoes.animacoes["morrendo"].Finalizada == true)
            {
                if(morrido == 0)
                {
                    morrido = (float)gameTime.TotalGameTime.TotalSeconds;
                }
                if (gameTime.TotalGameTime.TotalSeconds > morrido + 1.0f && !Morreu)
                {
                    Morreu = true;
                    level.GerarItemInimigo(new Vector2(Corpo.Left, Corpo.Top));
                }
            }

            // Saved last so the next update can tell whether the skeleton moved.
            posicaoAnterior = Posicao;
            
        }

        /// <summary>
        /// Animation priority is morrendo, then batendo while attacking in attack mode, then parado
        /// if the position did not change, then andando. The public Atacando mirrors whether
        /// batendo was chosen, so it is false while dying.
        /// </summary>
        private void UpdateAnimacoes(GameTime gameTime)
        {
            animacao = "andando";

            if(atacando && modo == ModoInimigo.Ataque)
            {
                animacao = "batendo";
            }
            else if(Posicao == posicaoAnterior)
            {
                animacao = "parado";
            }

            if(morrendo == true)
            {
                animacao = "morrendo";
            }

            Animacoes.animacaoAtual = animacao;
            Animacoes.Update(gameTime);
            if(animacao.Equals("batendo"))
            {
                Atacando = true;
            }
            else
            {
                Atacando = false;
            }
        }

        /// <summary>
        /// Draws the current animation at Posicao with the current facing. When
        /// Constantes.DebugAtivo is set it also outlines the body, the vision rectangle and, while
        /// attacking, the attack box.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            Animacoes.Draw(Posicao, Orientacao);

            if(Constantes.DebugAtivo)
            {
                Debug.RenderRectangle(camera, Corpo);
                Debug.RenderRectangle(camera, campoVisao);
                if(atacando)
                {
                    Debug.RenderRectangle(camera, CorpoAtaque);
                }
            }
        }

    }
}
