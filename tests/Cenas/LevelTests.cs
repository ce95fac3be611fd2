/*
 * Drives whole levels through the shared game. Iniciar resets the player's energy and the game
 * fade, builds a level scene, switches it to the requested level and makes it current. Atual reads
 * the level that the current scene holds. Tests then move the heroine or change player constants
 * and run frames with Jogo until a condition holds. They check map loading, the HUD, level exits,
 * death and restart, and item drops.
 */
using System.Collections.Generic;
using System.Linq;
using GBJam3;
using GBJam3.Cenas;
using GBJam3.Objetos;
using GBJam3.Util;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;
using Xunit;
using ZenmeVel.Level;

namespace Testes.Cenas
{
    public class LevelTests
    {
        /// <summary>
        /// Player energy is static and shared by all tests, so it is reset first, together with any
        /// game fade left running.
        /// </summary>
        public static BaseLevel Iniciar(Level nivel)
        {
            ConstantesJogador.ResetEnergia();
            Jogo.Game.FadeReset();
            LevelCena cena = new LevelCena(Jogo.Game);
            // Level1 needs no switch, because a new level scene already starts on it, as the
            // Level1 checks further down show.
            if (nivel != Level.Level1)
                cena.TrocarLevel(nivel);
            MainGame.TrocarCena(cena);
            return Atual;
        }

        /// <summary>
        /// Read again on every call, so after a level change it returns the new level object.
        /// </summary>
        public static BaseLevel Atual { get { return Ajuda.Campo<BaseLevel>(Jogo.Cena, "_level"); } }

        [Fact]
        public void OLevelCarregaDoMapaTudoQueEleTem()
        {
            Jogo.Executar(() =>
            {
                BaseLevel level = Iniciar(Level.Level1);
                Assert.NotEmpty(level.mapa.tiles);
                // The floor covers the first 480 pixels at y 128, and two 16-pixel walls sit just
                // before x 0 and at x 640, the level width checked below.
                Assert.Contains(new Rectangle(0, 128, 480, 16), level.mapa.corposColisao);
                Assert.Contains(new Rectangle(256, 112, 48, 16), level.mapa.corposColisao);
                Assert.Contains(new Rectangle(-16, 0, 16, 144), level.mapa.corposColisao);
                Assert.Contains(new Rectangle(640, 0, 16, 144), level.mapa.corposColisao);
                Assert.Equal(new Vector2(16, 101), level.Jogador.Posicao);
                // Level1 holds exactly one enemy, a skeleton, plus one spike object and one vase.
                Assert.Equal(new Vector2(384, 102), Assert.IsType<Esqueleto>(Assert.Single(level.inimigos)).Posicao);
                Assert.Equal(new Rectangle(192, 112, 16, 16), level.objetos.OfType<Espinhos>().Single().Corpo);
                Assert.Equal(new Rectangle(96, 112, 16, 16), level.objetos.OfType<Vaso>().Single().Corpo);
                // The single death zone is the 32-pixel gap from x 480 to 512, where the floor
                // ends.
                Assert.Equal(new Rectangle(480, 128, 32, 16), Assert.Single(level.mortes));
                Assert.Equal(new Rectangle(608, 112, 16, 32), level.corpoProximoLevel);
                Assert.Equal(2, level.tilesAnimados.Count);
                Assert.Equal(2, level.fundos.Count);
                Assert.Equal(new Vector2(640, 144), level.camera.DimensaoLevel);
                Assert.Equal(SoundState.Playing, Sons.musica_floresta.State);
                Jogo.Quadros(5);

                // A one-row map built on the spot: a texture made from 20 and forty white colours,
                // the row { 2, 1 }, then 1, 2 and a tile size of 16. Both entries of the row
                // become tiles, and two 16 by 16 frames are cut from the texture.
                Mapa torto = new Mapa(level.camera, Ajuda.Textura(20, Enumerable.Repeat(Color.White, 40).ToArray()),
                    new List<int[]> { new[] { 2, 1 } }, 1, 2, 16);
                Assert.Equal(new[] { new Rectangle(0, 0, 16, 16), new Rectangle(16, 0, 16, 16) }, torto.tileFrames);
                Assert.Equal(2, torto.tiles.Count);
            });
        }

        [Fact]
        public void OsNoveLevelsCarregamComTodoTipoDeInimigoEObjeto()
        {
            Jogo.Executar(() =>
            {
                Level[] niveis = { Level.Level1, Level.Level2, Level.Level3, Level.Level4, Level.Level5, Level.Level6, Level.Level7, Level.Level8, Level.LevelChefe };
                // Select is lazy, but ToList runs it in order. Each level is therefore started and
                // run for two frames as the current scene before the next one replaces it, and the
                // list keeps the replaced levels for inspection.
                var levels = niveis.Select(n => { BaseLevel l = Iniciar(n); Jogo.Quadros(2); return l; }).ToList();
                var inimigos = levels.SelectMany(l => l.inimigos).Select(i => i.GetType()).Distinct().ToList();
                // Exactly four enemy types appear across the nine levels. Donzie is matched by
                // name and the others by type.
                Assert.Equal(4, inimigos.Count);
                Assert.Contains(inimigos, t => t.Name == "Donzie");
                Assert.Contains(typeof(EsqueletoArqueiro), inimigos);
                Assert.Contains(typeof(Voador), inimigos);
                Assert.Equal(2, levels.SelectMany(l => l.objetos).Select(o => o.GetType()).Distinct().Count());
                // The exit check covers only the first eight levels. The boss level is 192 by 176.
                Assert.All(levels.Take(8), l => Assert.NotEqual(Rectangle.Empty, l.corpoProximoLevel));
                Assert.All(levels.Take(4), l => Assert.Equal(TipoCenario.Floresta, l.tipoCenario));
                Assert.All(levels.Skip(4).Take(4), l => Assert.Equal(TipoCenario.Castelo, l.tipoCenario));
                Assert.Contains(levels, l => l.mortes.Count > 0 && l.tilesAnimados.Count > 0);
                Assert.Equal(new Vector2(192, 176), levels[8].camera.DimensaoLevel);
            });
        }

        [Fact]
        public void OHudMostraOsCoracoesEOPoder()
        {
            Jogo.Executar(() =>
            {
                BaseLevel level = Iniciar(Level.Level1);
                // Moving the heroine to x 420 scrolls the camera past 480 within two frames, so
                // the HUD checks below run with the level scrolled.
                level.Jogador.Posicao = new Vector2(420, 101);
                Jogo.Quadros(2);
                Assert.True(level.camera.Posicao.X > 480);
                Color[] cheio = Ajuda.Desenhar(() => level.DrawHud(Ajuda.Tempo(1, 0)));
                Assert.NotEqual(Color.Transparent, Ajuda.Pixel(cheio, 13, 13));
                // A full level Draw is also expected to paint the screen pixel (5, 200).
                Assert.NotEqual(Color.Transparent, Ajuda.Pixel(Ajuda.Desenhar(() => level.Draw(Ajuda.Tempo(1, 0))), 5, 200));
                // Energy 4 and power 9 are one below the full 5 and 10 that a restart gives back.
                ConstantesJogador.Energia = 4;
                ConstantesJogador.Poder = 9;
                Color[] menos = Ajuda.Desenhar(() => level.DrawHud(Ajuda.Tempo(1, 0)));
                // The fifth heart sits at x 52 and the tenth power point at x 153.
                Assert.Equal(Ajuda.Pixel(cheio, 13, 13), Ajuda.Pixel(cheio, 157, 13));
                Assert.NotEqual(Ajuda.Pixel(cheio, 157, 13), Ajuda.Pixel(menos, 157, 13));
                // Screen pixels are game pixels tripled (480 / 160). Game x 52 maps to screen
                // 156–158 and game x 153 to 459–461, so 157 and 460 probe the last heart and the
                // last power point against the first ones at 13 and 298.
                Assert.Equal(Ajuda.Pixel(cheio, 298, 22), Ajuda.Pixel(cheio, 460, 22));
                Assert.NotEqual(Ajuda.Pixel(cheio, 460, 22), Ajuda.Pixel(menos, 460, 22));
                // The first heart does not change, so only the items that were lost change colour.
                Assert.Equal(Ajuda.Pixel(cheio, 13, 13), Ajuda.Pixel(menos, 13, 13));
            });
        }

        [Fact]
        public void TocarNaSaidaCarregaOProximoLevelAteOChefao()
        {
            Jogo.Executar(() =>
            {
                Level[] niveis = { Level.Level1, Level.Level2, Level.Level3, Level.Level4, Level.Level5, Level.Level6, Level.Level7, Level.Level8, Level.LevelChefe };
                BaseLevel level = Iniciar(Level.Level1);
                // Each pass starts on the level that niveis[i - 1] names, compared by type name,
                // and must reach the next one.
                for (int i = 1; i < niveis.Length; i++)
                {
                    Assert.Equal(niveis[i - 1].ToString(), level.GetType().Name);
                    Jogo.Quadros(2);
                    // At x 600, y 101, the heroine touches Level1's exit body, which spans x 608
                    // to 624, and the same spot is expected to reach the exit on every level.
                    level.Jogador.Posicao = new Vector2(600, 101);
                    Jogo.Quadro();
                    Assert.True(level.FadeAtivo);
                    BaseLevel anterior = level;
                    Jogo.QuadrosAte(() => Atual != anterior, 30);
                    // The heroine keeps walking right during the fade, so the old level's player
                    // ends up past 600.
                    Assert.True(anterior.Jogador.Posicao.X > 600);
                    level = Atual;
                }
                Assert.IsType<GBJam3.Cenas.Levels.LevelChefe>(level);
                // Reaching the boss level switches the music from the forest theme to the boss
                // theme.
                Assert.Equal(SoundState.Playing, Sons.musica_chefao.State);
                Assert.NotEqual(SoundState.Playing, Sons.musica_floresta.State);
            });
        }

        [Fact]
        public void AZonaDeMorteMataMostraOGameOverEStartReiniciaOLevel()
        {
            Jogo.Executar(() =>
            {
                BaseLevel level = Iniciar(Level.Level1);
                // Thirty-one frames run before setup. Power is set to 3 so that the restart can be
                // seen restoring it to 10.
                Jogo.Quadros(31);
                ConstantesJogador.Poder = 3;
                // x 477 is just left of the death zone that starts at 480, and energy must drop to
                // 0 within 30 frames.
                level.Jogador.Posicao = new Vector2(477, 101);
                Jogo.QuadrosAte(() => ConstantesJogador.Energia == 0, 30);
                Jogo.QuadrosAte(() => level.Jogador.Morrendo && level.FadeOutFinalizado, 30);
                Vector2 camera = level.camera.Posicao;
                // While the heroine dies, the camera is expected to move before the death sequence
                // reports that it has ended.
                Jogo.QuadrosAte(() => level.Jogador.ChegouNoFim, 120);
                Assert.NotEqual(camera, level.camera.Posicao);
                Jogo.Quadro();
                Assert.Equal("morrendo", level.Jogador.Animacoes.animacaoAtual);

                // Holding Enter for 20 frames does not restart yet. Held longer, a fresh Level1
                // replaces the level within 60 frames, with energy 5, power 10 and a living
                // heroine.
                Jogo.Quadros(20, Keys.Enter);
                Assert.Same(level, Atual);
                Jogo.QuadrosAte(() => Atual != level, 60, Keys.Enter);
                Assert.IsType<GBJam3.Cenas.Levels.Level1>(Atual);
                Assert.Equal(5, ConstantesJogador.Energia);
                Assert.Equal(10, ConstantesJogador.Poder);
                Assert.False(Atual.Jogador.Morrendo);
            });
        }

        [Fact]
        public void SemCoracoesAHeroinaMorre()
        {
            Jogo.Executar(() =>
            {
                // Removing five hearts from the full 5 reaches zero without any hazard. Death must
                // follow within 30 frames, and its end within another 150.
                BaseLevel level = Iniciar(Level.Level2);
                Jogo.Quadros(2);
                for (int i = 0; i < 5; i++)
                    ConstantesJogador.RemoverEnergia();
                Assert.Equal(0, ConstantesJogador.Energia);
                Jogo.QuadrosAte(() => level.Jogador.Morrendo, 30);
                Jogo.QuadrosAte(() => level.Jogador.ChegouNoFim, 150);
            });
        }

        [Fact]
        public void OsItensSaemNasFaixasDoSorteio()
        {
            Jogo.Executar(() =>
            {
                BaseLevel level = Iniciar(Level.Level1);
                // Seeding Randomico makes the 300 draws repeatable. Clearing the objects first
                // means the counts include only generated items, and each call must add exactly
                // one.
                ZenmeVel.Util.Randomico.Inicializar(3);
                level.objetos.Clear();
                for (int i = 0; i < 300; i++)
                    level.GerarItemVaso(Vector2.Zero);
                Assert.Equal(300, level.objetos.Count);
                // Vase drops are mostly energy: 160 to 240 out of 300, about 53 to 80 percent.
                Assert.InRange(level.objetos.OfType<Energia>().Count(), 160, 240);

                level.objetos.Clear();
                for (int i = 0; i < 300; i++)
                    level.GerarItemInimigo(Vector2.Zero);
                // Enemy drops give energy about 22 to 43 percent of the time and hearts about 5 to
                // 18 percent. The rest of the items are not counted.
                Assert.InRange(level.objetos.OfType<Energia>().Count(), 65, 130);
                Assert.InRange(level.objetos.OfType<Coracao>().Count(), 15, 55);
                level.objetos.Clear();
            });
        }
    }
}
