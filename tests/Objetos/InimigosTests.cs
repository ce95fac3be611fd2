/*
 * Drives the game's enemies through scripted frames of real levels and checks how they behave: the
 * skeleton walks up and strikes, the archer shoots arrows, the banshee dives and haunts, and the
 * boss picks its powers and falls after ten hits. Each test runs inside Jogo.Executar and starts a
 * level with LevelTests.Iniciar. It then advances frames with Jogo.Quadros or Jogo.QuadrosAte, and
 * between steps it moves the heroine, adds shots or edits the enemies' fields. Many waits refill
 * ConstantesJogador.Energia every frame so the heroine lasts through long loops.
 */
using System.Collections.Generic;
using System.Linq;
using GBJam3;
using GBJam3.Cenas;
using GBJam3.Objetos;
using GBJam3.Objetos.Inimigos.Chefao;
using GBJam3.Util;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Testes.Cenas;
using Xunit;

namespace Testes.Objetos
{
    public class InimigosTests
    {
        /// <summary>Puts the heroine where the enemy looks, at the given distance from its centre.</summary>
        private static void NaFrente(BaseInimigo inimigo, int distancia)
        {
            // Reads the level held by LevelTests.Atual, so this helper works only after
            // LevelTests.Iniciar has run in the same test.
            Jogador jogador = LevelTests.Atual.Jogador;
            int centro = inimigo.Corpo.Center.X;
            // X is the enemy's centre plus distancia when Orientacao is SpriteEffects.None and
            // minus it otherwise, then moved 16 to the left, and Y is fixed at 101; for a centre
            // of 200, distancia 45 and SpriteEffects.None, X = 200 + 45 - 16 = 229.
            jogador.Posicao = new Vector2(inimigo.Orientacao == SpriteEffects.None ? centro + distancia - 16 : centro - distancia - 16, 101);
        }

        [Fact]
        public void OEsqueletoVeAHeroinaVaiAteElaEBate()
        {
            Jogo.Executar(() =>
            {
                BaseLevel level = LevelTests.Iniciar(Level.Level1);
                // Three frames run before the enemy list is read, and Single requires exactly one
                // enemy in Level1.
                Jogo.Quadros(3);
                Esqueleto esqueleto = (Esqueleto)level.inimigos.Single();
                float x = esqueleto.Posicao.X;
                Jogo.Quadros(10);
                // Left alone for ten frames, the skeleton must have moved away from its starting
                // X.
                Assert.NotEqual(x, esqueleto.Posicao.X);

                NaFrente(esqueleto, 45);
                // This is the gap between the two centres along X; ten frames later it must be
                // smaller, which shows the skeleton approaching.
                float distancia = System.Math.Abs(esqueleto.Corpo.Center.X - level.Jogador.Corpo.Center.X);
                Jogo.Quadros(10);
                Assert.True(System.Math.Abs(esqueleto.Corpo.Center.X - level.Jogador.Corpo.Center.X) < distancia);
                // The wait stops at the first energy lost, and exactly one point must go, from 5
                // to 4, while the skeleton shows its batendo animation.
                Jogo.QuadrosAte(() => ConstantesJogador.Energia < 5, 150);
                Assert.Equal(4, ConstantesJogador.Energia);
                Assert.Equal("batendo", esqueleto.Animacoes.animacaoAtual);
            });
        }

        [Fact]
        public void OArqueiroVeAHeroinaEAtiraFlechasQueFerem()
        {
            Jogo.Executar(() =>
            {
                BaseLevel level = LevelTests.Iniciar(Level.Level2);
                Jogo.Quadros(3);
                EsqueletoArqueiro arqueiro = (EsqueletoArqueiro)level.inimigos.Single();
                NaFrente(arqueiro, 60);
                bool atirou = false;
                Jogo.QuadrosAte(() =>
                {
                    // atirou is or-ed every frame, so an enemy shot seen in any frame counts even
                    // if it is gone by the time the heroine is hit.
                    atirou |= level.tiros.Any(t => t.tipo == TipoTiro.Inimigo);
                    return ConstantesJogador.Energia < 5;
                }, 200);
                Assert.True(atirou);
                Jogo.Quadros(3);
                // Three frames after the hit no shot of any kind remains in the level.
                Assert.Empty(level.tiros);

                Jogo.Quadros(15);
                // From 22 pixels left of the archer's body, one Z press must start its morrendo
                // animation, and its removal from inimigos is then awaited.
                level.Jogador.Posicao = new Vector2(arqueiro.Corpo.X - 22, 101);
                Jogo.Quadro(Keys.Z);
                Jogo.Quadros(2);
                Assert.Equal("morrendo", arqueiro.Animacoes.animacaoAtual);
                Jogo.QuadrosAte(() => level.inimigos.Count == 0, 90);
            });
        }

        [Fact]
        public void ABansheePersegueFereAssombraEMorre()
        {
            Jogo.Executar(() =>
            {
                BaseLevel level = LevelTests.Iniciar(Level.Level3);
                Jogo.Quadros(3);
                // OfType picks the one Voador among the level's enemies instead of casting the
                // only enemy.
                Voador banshee = level.inimigos.OfType<Voador>().Single();
                Vector2 inicio = banshee.Posicao;
                NaFrente(banshee, 30);
                // Clamping energy to at least 1 every frame keeps the heroine alive until the
                // first hit; after that the banshee must be attacking and lower on screen (larger
                // Y) than where it started.
                Jogo.QuadrosAte(() => { ConstantesJogador.Energia = System.Math.Max(ConstantesJogador.Energia, 1); return ConstantesJogador.Energia < 5; }, 300);
                Assert.True(banshee.Atacando);
                Assert.True(banshee.Posicao.Y > inicio.Y);
                bool sorteou = false, assombrou = false;
                Jogo.QuadrosAte(() =>
                {
                    bool esperando = Ajuda.Campo<bool>(banshee, "tempoSorteado");
                    sorteou |= esperando;
                    // sorteou turns true once tempoSorteado is seen set, and assombrou once it is
                    // seen cleared after that, so the wait ends on its first change from true to
                    // false.
                    assombrou |= sorteou && !esperando;
                    return assombrou;
                }, 200);
                ConstantesJogador.Energia = 5;
                level.Jogador.recuperacao = true;
                // The heroine gets full energy and is put in recuperacao, with its start one
                // second before Jogo.Tempo; the banshee is then placed 5 pixels above her so one Z
                // press reaches it.
                level.Jogador.inicioRecuperacao = (float)Jogo.Tempo.TotalSeconds - 1;
                banshee.Posicao = level.Jogador.Posicao - new Vector2(0, 5);
                Jogo.Quadro(Keys.Z);
                Jogo.Quadros(2);
                Assert.Equal("morrendo", banshee.Animacoes.animacaoAtual);
                Jogo.QuadrosAte(() => !level.inimigos.Contains(banshee), 60);
            });
        }

        [Fact]
        public void OChefaoSorteiaDashFogoETerremoto()
        {
            Jogo.Executar(() =>
            {
                BaseLevel level = LevelTests.Iniciar(Level.LevelChefe);
                BaseInimigo chefao = level.inimigos.Single();
                List<Especial> poderes = Ajuda.Campo<List<Especial>>(chefao, "efeitosPoderes");
                HashSet<string> vistos = new HashSet<string>();
                // vistos collects the type names found in efeitosPoderes across frames, and menorX
                // tracks the boss's smallest X.
                float menorX = chefao.Posicao.X;
                Jogo.QuadrosAte(() =>
                {
                    ConstantesJogador.Energia = 5;
                    level.Jogador.Posicao = new Vector2(16, -60);
                    vistos.UnionWith(poderes.Select(p => p.GetType().Name));
                    menorX = System.Math.Min(menorX, chefao.Posicao.X);
                    // The wait ends once two kinds of power have been seen and the boss has gone
                    // below X 60, which here stands for the dash named in the test.
                    return vistos.Count == 2 && menorX < 60;
                }, 3000);
                Assert.Contains("BolaFogo", vistos);
                Assert.Contains("Terremoto", vistos);

                // Hit just after its fire balls leave, it throws them again on its next fire attack.
                Jogo.QuadrosAte(() => { ConstantesJogador.Energia = 5; level.Jogador.Posicao = new Vector2(16, -60); return Ajuda.Campo<bool>(chefao, "soltouFogo"); }, 3000);
                // The player shot is created at the boss's left edge, 10 pixels below its top, in
                // the first frame where soltouFogo is true.
                level.tiros.Add(new Tiro(level.mapa.corposColisao, level.camera, TipoTiro.Jogador, DirecaoTiro.Direita,
                    new Vector2(chefao.Corpo.X, chefao.Corpo.Y + 10), Jogo.ProximoTempo()));
                // The hit must set recuperacao within 5 frames, and the next wait lasts until it
                // clears again.
                Jogo.QuadrosAte(() => Ajuda.Campo<bool>(chefao, "recuperacao"), 5);
                Jogo.QuadrosAte(() => { ConstantesJogador.Energia = 5; return !Ajuda.Campo<bool>(chefao, "recuperacao"); }, 60);
                List<AnimacoesDonzie> proximas = Ajuda.Campo<List<AnimacoesDonzie>>(chefao, "listaAnimacoes");
                // Trimming listaAnimacoes to its first entry and appending Fogo queues a fire
                // attack next; poderes is cleared so that any BolaFogo found afterwards belongs to
                // that attack.
                proximas.RemoveRange(1, proximas.Count - 1);
                proximas.Add(AnimacoesDonzie.Fogo);
                poderes.Clear();
                bool lancou = false;
                Jogo.QuadrosAte(() =>
                {
                    ConstantesJogador.Energia = 5;
                    level.Jogador.Posicao = new Vector2(16, -60);
                    lancou |= poderes.Any(p => p.GetType().Name == "BolaFogo");
                    return proximas.Count == 0;
                }, 300);
                Assert.True(lancou);
            });
        }

        [Fact]
        public void OChefaoCaiComDezGolpesEAbreASaidaParaOFim()
        {
            Jogo.Executar(() =>
            {
                BaseLevel level = LevelTests.Iniciar(Level.LevelChefe);
                BaseInimigo chefao = level.inimigos.Single();
                Jogo.Quadros(10);
                // Each pass adds one shot; before it morrendoDeVez must still be false, and
                // afterwards numGolpesLevados must equal the pass number within 5 frames, so each
                // shot counts as exactly one hit.
                for (int golpe = 1; golpe <= 10; golpe++)
                {
                    Assert.False(Ajuda.Campo<bool>(chefao, "morrendoDeVez"));
                    level.tiros.Add(new Tiro(level.mapa.corposColisao, level.camera, TipoTiro.Jogador, DirecaoTiro.Direita,
                        new Vector2(chefao.Corpo.X, chefao.Corpo.Y + 10), Jogo.ProximoTempo()));
                    Jogo.QuadrosAte(() => { ConstantesJogador.Energia = 5; return Ajuda.Campo<int>(chefao, "numGolpesLevados") == golpe; }, 5);
                }
                Assert.True(Ajuda.Campo<bool>(chefao, "morrendoDeVez"));
                // corpoProximoLevel stays empty while the boss dies; once Morreu is set it becomes
                // (0, 0, 300, 300), and within 40 frames after that the scene must be FimCena.
                Assert.Equal(Rectangle.Empty, level.corpoProximoLevel);
                Jogo.QuadrosAte(() => { ConstantesJogador.Energia = 5; return chefao.Morreu; }, 200);
                Assert.Equal(new Rectangle(0, 0, 300, 300), level.corpoProximoLevel);
                Jogo.QuadrosAte(() => Jogo.Cena is FimCena, 40);
            });
        }
    }
}
