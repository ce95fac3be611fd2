/*
 * A flying enemy that patrols a box around an anchor point and chases the player once the player's
 * body enters its vision rectangle. Each frame UpdateInimigo syncs the collision body, runs the
 * death animation if dying, rebuilds the vision area, picks patrol or attack mode and moves. It
 * then updates animations, schedules distance-scaled ambient sounds and checks whether the player
 * or a shot kills it. UpdateAnimacoes chooses the clip from the same vision test and publishes
 * Atacando. Draw renders at a floored position.
 */
using GBJam3.Cenas;
using GBJam3.Util;
using ZenmeVel;
using ZenmeVel.Sprites.Animacao;
using ZenmeVel.Util;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;

namespace GBJam3.Objetos
{
    public class Voador : BaseInimigo
    {
        /// <summary>
        /// The spawn position is both the start point and the first patrol anchor. Equal X and Y
        /// speeds of 24 per second make the patrol move diagonally.
        /// </summary>
        public Voador(BaseLevel level, Camera camera, Jogador jogador, Vector2 posicao)
            : base(level, camera, jogador)
        {
            this.Posicao = posicao;
            posicaoSentinela = posicao;
            modo = ModoInimigo.Sentinela;
            InicializarAnimacoes();

            Velocidade.X = 24f;
            Velocidade.Y = 24f;

            campoVisao = new Rectangle((int)posicao.X, (int)posicao.Y,
                larguraCampoVisao, alturaCampoVisao);

            // The sound's volume is read once here as the ceiling, because later frames overwrite
            // that same Volume property.
            VolumeMaximo = Sons.banshee_assombra1.Volume;
        }

        private void InicializarAnimacoes()
        {
            GerenciadorDeAnimacao anim = new GerenciadorDeAnimacao(camera);
            var animVoando = new Animacao(Texturas.t_objetos, Texturas.voador_voando, 10, 4, 37, 37);
            animVoando.IsLoop = true;
            anim.AddAnimacao(animVoando, "voando");

            var animBatendo = new Animacao(Texturas.t_objetos, Texturas.voador_batendo, 10, 2, 37, 37);
            animBatendo.IsLoop = true;
            anim.AddAnimacao(animBatendo, "batendo");

            // Only this clip does not loop, so its Finalizada flag can end the death sequence in
            // UpdateInimigo.
            var animMorrendo = new Animacao(Texturas.t_objetos, Texturas.voador_morrendo, 10, 9, 37, 37);
            animMorrendo.IsLoop = false;
            anim.AddAnimacao(animMorrendo, "morrendo");

            anim.animacaoAtual = "voando";

            this.Animacoes = anim;
        }

        /// <summary>
        /// Patrol half-extents: the body bounces once it is more than 80 horizontally or 40
        /// vertically from posicaoSentinela.
        /// </summary>
        int raioDeslocamentoX = 80;
        int raioDeslocamentoY = 40;

        /// <summary>
        /// In attack mode these grow by 1.75 and 1.5 to 175 by 120, so the player must get farther
        /// away to end a chase than to start one.
        /// </summary>
        int larguraCampoVisao = 100;
        int alturaCampoVisao = 80;

        Vector2 posicaoSentinela;
        ModoInimigo modo;
        Rectangle campoVisao;

        bool atacando;
        Vector2 pTemp;
        ModoInimigo modoAnterior;

        bool morrendo;

        float VolumeMaximo;
        float VolumeAtual;
        float sorteioTempoSom;
        bool tempoSorteado;
        SpriteEffects orientacaoAnterior;
        float ultimoMudouOrientacao;
        float diferencaYAnterior;

        public override void UpdateInimigo(GameTime gameTime)
        {
            // The stored body rectangle is moved to the current position before any Corpo-based
            // test below, so collisions use this frame's placement.
            if (_corpo != null)
            {
                var cT = _corpo.Value;
                cT.X = (int)Posicao.X;
                cT.Y = (int)Posicao.Y;
                _corpo = cT;
            }

            // While dying, only the animation advances. When it finishes, the enemy is flagged
            // dead and drops an item at its body's top-left corner. The early returns skip
            // movement, sound and damage checks.
            if (morrendo)
            {
                if (this.Animacoes.animacoes["morrendo"].Finalizada == false)
                {
                    UpdateAnimacoes(gameTime);
                    return;
                }
                else
                {
                    Morreu = true;
                    level.GerarItemInimigo(new Vector2(Corpo.Left, Corpo.Top));
                    return;
                }
            }

            // The mode from the start of the frame is kept to detect the moment a chase ends.
            modoAnterior = modo;

            if (modo == ModoInimigo.Sentinela)
            {
                // The patrol vision reaches forward in the facing direction. With a centre X of
                // 100, facing right covers 80 to 180, and flipped covers 20 to 120. It starts 16
                // above the position.
                if (Orientacao == SpriteEffects.None)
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
            else
                if (modo == ModoInimigo.Ataque)
                {
                    // The chase vision is anchored to Posicao rather than to the facing direction.
                    // It starts 64 to the left and 32 above.
                    campoVisao.X = (int)(Posicao.X - 64);
                    campoVisao.Y = (int)Posicao.Y - 32;
                    campoVisao.Width = (int)(larguraCampoVisao * 1.75f);
                    campoVisao.Height = (int)(alturaCampoVisao * 1.5f);
                }

            if (campoVisao.Intersects(jogador.Corpo))
                modo = ModoInimigo.Ataque;
            else
                modo = ModoInimigo.Sentinela;

            // When a chase ends, the anchor moves to where the enemy is now. Patrol then resumes
            // around that spot and does not pull back to the old anchor.
            if (modo != modoAnterior)
            {
                if (modoAnterior == ModoInimigo.Ataque)
                {
                    posicaoSentinela = Posicao;
                }
            }

            pTemp = Posicao;

            // A positive X means the enemy is right of the player, and a positive Y means it is
            // below.
            float distanciaJogadorXTela = Corpo.Center.X - jogador.Corpo.Center.X;
            float distanciaJogadorYTela = Corpo.Center.Y - jogador.Corpo.Center.Y;

            if (modo == ModoInimigo.Sentinela)
            { //se move
                pTemp.X += Velocidade.X * (float)gameTime.ElapsedGameTime.TotalSeconds;
                pTemp.Y += Velocidade.Y * (float)gameTime.ElapsedGameTime.TotalSeconds;
                Posicao = pTemp;

                // The test runs after moving, so the body can overshoot the radius by one step
                // before its velocity sign flips.
                if (Corpo.Right > posicaoSentinela.X + raioDeslocamentoX || Corpo.Left < posicaoSentinela.X - raioDeslocamentoX)
                    Velocidade.X *= -1;

                if (Corpo.Bottom > posicaoSentinela.Y + raioDeslocamentoY || Corpo.Top < posicaoSentinela.Y - raioDeslocamentoY)
                    Velocidade.Y *= -1;

                if (Velocidade.X < 0)
                    Orientacao = SpriteEffects.FlipHorizontally;
                else
                    Orientacao = SpriteEffects.None;
            } //fim Sentinela
            else if (modo == ModoInimigo.Ataque)
            {
                // Within 10 units on both axes the enemy stops moving and counts as attacking.
                if (Math.Abs(distanciaJogadorXTela) < 10 && Math.Abs(distanciaJogadorYTela) < 10)
                {
                    atacando = true;
                }
                else
                {
                    atacando = false;
                    if (distanciaJogadorXTela > 0.0f)
                    {
                        // Abs is needed because patrol may have left the velocity negative. The
                        // chase speed is 36 per second, about 0.6 per frame at 60 frames per
                        // second.
                        pTemp.X -= Math.Abs(Velocidade.X * 1.5f) * (float)gameTime.ElapsedGameTime.TotalSeconds;
                        // Facing can change at most every 0.25 seconds, which keeps the sprite
                        // from flickering while hovering near the player's X.
                        if (gameTime.TotalGameTime.TotalSeconds > ultimoMudouOrientacao + 0.25f)
                        {
                            ultimoMudouOrientacao = (float)gameTime.TotalGameTime.TotalSeconds;
                            Orientacao = SpriteEffects.FlipHorizontally;
                        }
                    }
                    else
                        if (distanciaJogadorXTela < 0.0f)
                        {
                            pTemp.X += Math.Abs(Velocidade.X * 1.5f) * (float)gameTime.ElapsedGameTime.TotalSeconds;
                            if (gameTime.TotalGameTime.TotalSeconds > ultimoMudouOrientacao + 0.25f)
                            {
                                ultimoMudouOrientacao = (float)gameTime.TotalGameTime.TotalSeconds;
                                Orientacao = SpriteEffects.None;
                            }
                        }

                    if (distanciaJogadorYTela < 0)
                        pTemp.Y += Math.Abs(Velocidade.Y * 1.5f) * (float)gameTime.ElapsedGameTime.TotalSeconds;
                    else
                        if (distanciaJogadorYTela > 0)
                            pTemp.Y -= Math.Abs(Velocidade.Y * 1.5f) * (float)gameTime.ElapsedGameTime.TotalSeconds;

                    // X is rounded and Y is raised to a whole unit. For example, 49.4 becomes 49
                    // on X, and 10.6 becomes 11 on Y.
                    pTemp.X = (float)Math.Round(pTemp.X);
                    pTemp.Y = (float)Math.Ceiling(pTemp.Y);

                    diferencaYAnterior = distanciaJogadorYTela;
                }//fim ataque true

                Posicao = pTemp;
                // The attack box is the body grown by 6 on every side, so it is 12 wider and 12
                // taller. It is refreshed in any attack-mode frame, including while hovering.
                CorpoAtaque = Corpo;
                CorpoAtaque.Inflate(6, 6);
            }//fim modo ataque

            UpdateAnimacoes(gameTime);

            // A sound is scheduled the first time the player is within 200 on both axes. It is set
            // 2 to 3 seconds ahead during a chase and 3 to 4 during patrol, and only one pending
            // time exists at once.
            if (!morrendo && !tempoSorteado && Math.Abs(distanciaJogadorXTela) < 200f && Math.Abs(distanciaJogadorYTela) < 200f)
            {
                tempoSorteado = true;

                if (modo == ModoInimigo.Ataque)
                    sorteioTempoSom = (float)gameTime.TotalGameTime.TotalSeconds + Randomico.Entre(2f, 3f);
                else
                    sorteioTempoSom = (float)gameTime.TotalGameTime.TotalSeconds + Randomico.Entre(3f, 4f);
            }

            if (tempoSorteado && gameTime.TotalGameTime.TotalSeconds > sorteioTempoSom && !morrendo)
            {
                // Volume falls with the average axis distance. Distances of 100 and 60 average 80,
                // which gives 1 - 0.4 = 0.6 times the ceiling. Then 0.1 is added and the result is
                // clamped to 0..1, so distances beyond 200 still give at least 0.1.
                VolumeAtual = VolumeMaximo * (1.0f - ((Math.Abs(distanciaJogadorXTela) + Math.Abs(distanciaJogadorYTela)) / 2.0f) / 200.0f);
                VolumeAtual = MathHelper.Clamp(VolumeAtual + 0.1f, 0f, 1f);

                tempoSorteado = false;
                // The draw over 1 to 12 splits into three ranges: below 4, 4 to below 8, and 8 and
                // up. Each picks one haunting sound.
                float sorteioSom = Randomico.Entre(1f, 12f);
                if (sorteioSom < 4)
                {
                    Sons.TocarSomCenario(Sons.banshee_assombra1);
                    Sons.banshee_assombra1.Volume = VolumeAtual;
                }
                else if (sorteioSom >= 4 && sorteioSom < 8)
                {
                    Sons.TocarSomCenario(Sons.banshee_assombra2);
                    Sons.banshee_assombra2.Volume = VolumeAtual;
                }
                else if (sorteioSom >= 8)
                {
                    Sons.TocarSomCenario(Sons.banshee_assombra3);
                    Sons.banshee_assombra3.Volume = VolumeAtual;
                }
            }

            // The enemy dies when it overlaps the player while the player's IsHit flag is set.
            if (jogador.IsHit && jogador.Corpo.Intersects(Corpo) && morrendo == false)
            {
                morrendo = true;
                Sons.TocarSomCenario(Sons.banshee_morte);
            }

            // Only shots from the player or reflected shots kill it. Once morrendo is set, later
            // overlapping shots fail the test, so at most one shot is consumed per frame.
            for (int i = 0; i < level.tiros.Count; i++)
                if (Corpo.Intersects(level.tiros[i].Corpo) &&
                    (level.tiros[i].rebatido || level.tiros[i].tipo == TipoTiro.Jogador) && morrendo == false)
                {
                    Sons.kelda_tiro_impacto.Play();
                    Sons.TocarSomCenario(Sons.banshee_morte);
                    morrendo = true;
                    level.tiros[i].Remover = true;
                    AdicionarEfeitoFeedbackTiro(level.tiros[i].Corpo);
                }

            posicaoAnterior = Posicao;
        }

        string animacao;
        Vector2 posicaoAnterior;
        /// <summary>
        /// Clip priority is morrendo, then batendo when the player is in the vision area, then
        /// voando. Atacando is exposed as true only while hovering on the player in attack mode.
        /// </summary>
        void UpdateAnimacoes(GameTime gameTime)
        {
            animacao = "voando";
            if (campoVisao.Intersects(jogador.Corpo))
            {
                animacao = "batendo";
            }
            if (morrendo)
            {
                animacao = "morrendo";
            }
            this.Animacoes.animacaoAtual = animacao;

            this.Animacoes.Update(gameTime);

            if (atacando && modo == ModoInimigo.Ataque)
            {
                Atacando = true;
            }
            else
            {
                Atacando = false;
            }
        }

        Vector2 pTempD;
        public override void Draw(GameTime gameTime)
        {
            // The sprite is drawn at the position floored to whole units, while Posicao itself
            // keeps its fractional value.
            pTempD.X = (int)Math.Floor(Posicao.X);
            pTempD.Y = (int)Math.Floor(Posicao.Y);

            Animacoes.Draw(pTempD, Orientacao);

            //desenha o corpo
            if (Constantes.DebugAtivo)
            {
                // In debug mode the body and vision rectangles are outlined, and the attack box is
                // outlined only while attacking.
                Debug.RenderRectangle(camera, Corpo);
                Debug.RenderRectangle(camera, campoVisao);
            }

            if (atacando && Constantes.DebugAtivo)
                Debug.RenderRectangle(camera, CorpoAtaque);
        }
    }

}
