/*
 * Plays the heroine through Level1 frame by frame with scripted keys, checking walking, falling,
 * single and double jumps, sword hits, the charged shot, spikes, pickups and the animated water.
 * Each test runs inside Jogo.Executar after LevelTests.Iniciar, and Pular reads the level through
 * LevelTests.Atual, so it must be called inside such a test. The tests set and read the static
 * ConstantesJogador counters directly, and these counters carry their values from one step to the
 * next.
 */
using System.Linq;
using GBJam3.Cenas;
using GBJam3.Objetos;
using GBJam3.Util;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;
using Testes.Cenas;
using Xunit;

namespace Testes.Objetos
{
    public class JogadorTests
    {
        [Fact]
        public void AHeroinaAndaCaiPousaPulaEPulaDeNovoSoUmaVez()
        {
            Jogo.Executar(() =>
            {
                BaseLevel level = LevelTests.Iniciar(Level.Level1);
                Jogador jogador = level.Jogador;
                Jogo.Quadros(5);
                // After five frames the heroine rests at (16, 101), and 101 is the ground height
                // used across these tests.
                Assert.Equal(new Vector2(16, 101), jogador.Posicao);

                Jogo.Quadros(10, Keys.Right);
                Assert.Equal(36, jogador.Posicao.X);
                Jogo.Quadros(5, Keys.Left);
                // Ten frames of Right move her 20 pixels and five frames of Left move her 10, so
                // she moves 2 pixels per frame either way.
                Assert.Equal(26, jogador.Posicao.X);

                jogador.Posicao = new Vector2(60, 40);
                Jogo.Quadros(40);
                Assert.Equal(101, jogador.Posicao.Y);

                jogador.Posicao = new Vector2(260, 40);
                Jogo.Quadros(40);
                // Dropped from Y 40, she lands at 101 at X 60 but at 85 at X 260, so the floor at
                // X 260 is 16 pixels higher.
                Assert.Equal(85, jogador.Posicao.Y);
                jogador.Posicao = new Vector2(60, 101);
                Jogo.Quadros(3);

                float simples = Pular(new Keys[0]);
                Assert.InRange(simples, 20, 40);
                float dupla = Pular(new[] { Keys.Space });
                Assert.True(dupla > simples + 15);
                float tripla = Pular(new[] { Keys.Space, Keys.Up });
                // A plain jump rises 20 to 40 pixels, and Space pressed at the peak adds more than
                // 15. A further Up press in the air adds nothing, so only one extra jump counts;
                // she ends back on the ground at 101.
                Assert.Equal(dupla, tripla);
                Assert.Equal(101, jogador.Posicao.Y);
            });
        }

        /// <summary>Jumps with Up, presses the given keys one by one at the top, and gives the height reached.</summary>
        private static float Pular(Keys[] noAr)
        {
            Jogador jogador = LevelTests.Atual.Jogador;
            // chao is the starting Y and topo the smallest Y reached; Y grows downward, so chao -
            // topo is the height of the jump.
            float chao = jogador.Posicao.Y, topo = chao;
            // One frame of Up must start the jump and play its sound.
            Jogo.Quadro(Keys.Up);
            Assert.True(jogador.IsPulando);
            Assert.Equal(SoundState.Playing, Sons.kelda_pulo.State);
            int proxima = 0;
            // The loop runs at most 120 frames and ends when she stands on a platform again; the
            // platform check is ignored for i up to 3 so the take-off frames do not end it.
            for (int i = 0; i < 120 && !(i > 3 && jogador.IsPlataforma); i++)
            {
                bool noTopo = jogador.puloCaindo && proxima < noAr.Length;
                // While puloCaindo is true, the next key in noAr is pressed for a single frame, so
                // each key is used once, on its own frame after the peak.
                Jogo.Quadro(noTopo ? new[] { noAr[proxima++] } : new Keys[0]);
                topo = System.Math.Min(topo, jogador.Posicao.Y);
            }
            Jogo.Quadros(2);
            return chao - topo;
        }

        [Fact]
        public void AEspadaQuebraOVasoMataOEsqueletoERebateAFlecha()
        {
            Jogo.Executar(() =>
            {
                BaseLevel level = LevelTests.Iniciar(Level.Level1);
                Jogo.Quadros(3);
                Vaso vaso = level.objetos.OfType<Vaso>().Single();
                level.Jogador.Posicao = new Vector2(70, 101);
                Jogo.Quadro(Keys.Z);
                // From X 70, one Z frame starts the sword; an enemy arrow heading left is then
                // placed at (95, 110), in front of the blade.
                Tiro flecha = new Tiro(level.mapa.corposColisao, level.camera, TipoTiro.Inimigo, DirecaoTiro.Esquerda, new Vector2(95, 110), Jogo.ProximoTempo());
                level.tiros.Add(flecha);
                Jogo.Quadro();
                Assert.True(level.Jogador.IsHit);
                Assert.Equal(SoundState.Playing, Sons.kelda_porrada.State);
                // Right after the press IsHit is true, the porrada sound plays and the vase has
                // dropped an Energia or a Coracao.
                Assert.Contains(level.objetos, o => o is Energia || o is Coracao);
                Jogo.Quadro();
                Assert.True(flecha.rebatido);
                Assert.True(flecha.velocidade.X > 0);
                // One frame later the arrow is rebatido and now moves with positive X speed, and
                // energy is still 5.
                Assert.Equal(5, ConstantesJogador.Energia);
                Jogo.QuadrosAte(() => !level.objetos.Contains(vaso), 30);

                Esqueleto esqueleto = (Esqueleto)level.inimigos.Single();
                // Waits for IsHit to clear so the next Z press starts a new strike.
                Jogo.QuadrosAte(() => !level.Jogador.IsHit, 30);
                level.Jogador.Posicao = new Vector2(esqueleto.Corpo.X - 22, 101);
                Jogo.Quadro(Keys.Z);
                Jogo.Quadros(2);
                Assert.Equal("morrendo", esqueleto.Animacoes.animacaoAtual);
                Jogo.QuadrosAte(() => level.inimigos.Count == 0, 90);
                Assert.True(esqueleto.Morreu);
            });
        }

        [Fact]
        public void OTiroCarregadoGastaPoderEMataOQueAcerta()
        {
            Jogo.Executar(() =>
            {
                BaseLevel level = LevelTests.Iniciar(Level.Level1);
                Jogo.Quadros(3);
                Esqueleto esqueleto = (Esqueleto)level.inimigos.Single();
                level.Jogador.Posicao = new Vector2(300, 101);
                Jogo.Quadros(7, Keys.Z);
                Assert.False(Ajuda.Campo<bool>(level.Jogador, "AtaqueCarregado"));
                Jogo.Quadros(2, Keys.Z);
                // Holding Z for 7 frames does not charge the attack; after two more frames (nine
                // in all) AtaqueCarregado is true and the charge sound plays.
                Assert.True(Ajuda.Campo<bool>(level.Jogador, "AtaqueCarregado"));
                Assert.Equal(SoundState.Playing, Sons.kelda_carga.State);
                Jogo.Quadros(15, Keys.Z);
                Jogo.QuadrosAte(() => level.tiros.Count > 0, 10);
                Tiro tiro = Assert.Single(level.tiros);
                Assert.Equal(TipoTiro.Jogador, tiro.tipo);
                // After 15 more held frames a single player shot appears, Poder is at 9 and no
                // sword hit takes place.
                Assert.Equal(9, ConstantesJogador.Poder);
                Assert.False(level.Jogador.IsHit);
                Jogo.QuadrosAte(() => tiro.Remover, 60);
                Jogo.Quadro();
                Assert.Equal("morrendo", esqueleto.Animacoes.animacaoAtual);
                Tiro outro = new Tiro(level.mapa.corposColisao, level.camera, TipoTiro.Jogador, DirecaoTiro.Direita,
                    new Vector2(esqueleto.Corpo.X, esqueleto.Corpo.Y), Jogo.ProximoTempo());
                level.tiros.Add(outro);
                Jogo.Quadros(2);
                // Once that shot is removed the skeleton is dying, and a second player shot placed
                // on its body is still present two frames later.
                Assert.False(outro.Remover);

                ConstantesJogador.Poder = 0;
                Jogo.Quadros(20, Keys.Z);
                Assert.False(Ajuda.Campo<bool>(level.Jogador, "AtaqueCarregado"));
                Jogo.Quadro();
                Assert.True(level.Jogador.IsHit);
                // With Poder at 0, holding Z for 20 frames never charges; the frame after release
                // gives a normal sword hit, and Poder stays 0.
                Assert.Equal(0, ConstantesJogador.Poder);
            });
        }

        [Fact]
        public void EspinhosFeremEOsItensEnchemOsContadoresAteOLimite()
        {
            Jogo.Executar(() =>
            {
                BaseLevel level = LevelTests.Iniciar(Level.Level1);
                Jogo.Quadros(3);
                level.Jogador.Posicao = new Vector2(185, 101);
                Jogo.Quadro();
                Assert.Equal(4, ConstantesJogador.Energia);
                Jogo.Quadros(10);
                // At X 185 the spikes take one point on the first frame, and ten more frames take
                // nothing further.
                Assert.Equal(4, ConstantesJogador.Energia);

                level.Jogador.Posicao = new Vector2(40, 101);
                ConstantesJogador.Poder = 5;
                level.objetos.Add(new Energia(level, level.camera, new Vector2(50, 114)));
                level.objetos.Add(new Coracao(level, level.camera, new Vector2(50, 114)));
                Jogo.Quadro();
                Assert.Equal(6, ConstantesJogador.Poder);
                Assert.Equal(5, ConstantesJogador.Energia);
                // Starting from Poder 5 and Energia 4, one Energia and one Coracao at her feet are
                // both picked up in the same frame, giving Poder 6 and Energia 5, and both items
                // leave the list.
                Assert.DoesNotContain(level.objetos, o => o is Energia || o is Coracao);

                level.objetos.Add(new Coracao(level, level.camera, new Vector2(50, 114)));
                ConstantesJogador.Poder = 10;
                level.objetos.Add(new Energia(level, level.camera, new Vector2(50, 114)));
                Jogo.Quadro();
                Assert.Equal(5, ConstantesJogador.Energia);
                // With the counters at 5 and 10, picking up another Coracao and Energia leaves
                // both unchanged.
                Assert.Equal(10, ConstantesJogador.Poder);

                for (int i = 0; i < 7; i++)
                {
                    ConstantesJogador.RemoverEnergia();
                    ConstantesJogador.RemoverPoder();
                }
                Assert.Equal(0, ConstantesJogador.Energia);
                // Seven removals take Energia from 5 to 0 without going below zero, while Poder
                // drops from 10 to 3.
                Assert.Equal(3, ConstantesJogador.Poder);
                // ResetEnergia is called so the shared static counter does not stay at 0.
                ConstantesJogador.ResetEnergia();
            });
        }

        [Fact]
        public void AAguaBorbulhaDeVezEmQuando()
        {
            Jogo.Executar(() =>
            {
                BaseLevel level = LevelTests.Iniciar(Level.Level1);
                GBJam3.TileAnimadoAgua agua = level.tilesAnimados[0];
                Assert.Equal("deboa", agua.Animacoes.animacaoAtual);
                Jogo.QuadrosAte(() => agua.Animacoes.animacaoAtual == "bolhando", 600);
                // The first animated tile starts in deboa, must switch to bolhando within 600
                // frames, then return to deboa within 60 more.
                Jogo.QuadrosAte(() => agua.Animacoes.animacaoAtual == "deboa", 60);
            });
        }
    }
}
