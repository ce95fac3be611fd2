/*
 * Plays the game's real scenes through the shared MainGame. Comecar makes a scene current with
 * MainGame.TrocarCena, and Jogo then runs frames of the game's own Update and Draw with chosen
 * keys held, until a condition holds or a frame cap fails the test. The tests cover the startup
 * settings, the chain from splash to intro, title, menu and level, and the end scene's return to
 * the splash. Private state such as the selection and the blink flag is read by field name.
 */
using GBJam3;
using GBJam3.Cenas;
using GBJam3.Util;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;
using Xunit;
using ZenmeVel.Sprites.Animacao;

namespace Testes.Cenas
{
    public class CenasDoJogoTests
    {
        /// <summary>
        /// Returns the scene it was given, so a test keeps a typed reference to compare with Atual.
        /// </summary>
        private static T Comecar<T>(T cena) where T : ZenmeVel.Cenas.BaseCena
        {
            MainGame.TrocarCena(cena);
            return cena;
        }

        /// <summary>
        /// The scene the game's manager is running now; comparing it by reference shows whether a
        /// switch has happened.
        /// </summary>
        private static object Atual { get { return Jogo.Cena; } }

        [Fact]
        public void OJogoAbreCentradoATrintaQuadrosPorSegundoComOsFadesProntos()
        {
            Jogo.Executar(() =>
            {
                MainGame game = Jogo.Game;
                Assert.Equal(480, game.GraphicsDevice.PresentationParameters.BackBufferWidth);
                Assert.Equal(432, game.GraphicsDevice.PresentationParameters.BackBufferHeight);
                // The window is centred on the display: on a 1920 by 1080 display it sits at (720,
                // 324).
                Assert.Equal(new Point((game.GraphicsDevice.DisplayMode.Width - 480) / 2, (game.GraphicsDevice.DisplayMode.Height - 432) / 2), game.Window.Position);
                Assert.Equal(1 / 30.0, game.TargetElapsedTime.TotalSeconds, 3);
                Assert.True(game.IsFixedTimeStep);
                Assert.False(string.IsNullOrEmpty(game.Window.Title));
                // The fade frames are 160 by 144, the back buffer divided by 3 in each direction.
                Assert.Equal(new Vector2(160, 144), game.fadeA.animacoes["fade_in"].DimensaoFrame);
                Assert.Equal(new Vector2(160, 144), game.fadeA.animacoes["fade_out"].DimensaoFrame);
            });
        }

        [Fact]
        public void OSplashFicaTresSegundosEsmaeceEVaiParaAIntro()
        {
            Jogo.Executar(() =>
            {
                SplashCena splash = Comecar(new SplashCena(Jogo.Game));
                // After 85 frames at 30 fps the splash is still current, has faded in below alpha
                // 0.1, and has not started the game fade.
                Jogo.Quadros(85);
                Assert.Same(splash, Atual);
                Assert.True(splash.alpha < 0.1f);
                Assert.False(Jogo.Game.FadeAtivo);

                // The fade out must begin within 10 more frames, by frame 95, which is just past 3
                // seconds.
                Jogo.QuadrosAte(() => Jogo.Game.FadeAtivo, 10);
                Assert.Equal("fade_out", Jogo.Game.fadeA.animacaoAtual);
                Jogo.QuadrosAte(() => Atual is VideoCena, 20);
                VideoCena intro = (VideoCena)Atual;
                Assert.Equal(1f, intro.alpha);
                Jogo.Quadro();
                // One frame after the switch, the intro starts fading in from alpha 1 and the
                // forest music is playing.
                Assert.True(intro.alpha < 1f);
                Assert.Equal(SoundState.Playing, Sons.musica_floresta.State);
            });
        }

        [Fact]
        public void AIntroPassaAsVinteENoveFigurasEmOrdemEVaiParaOTitulo()
        {
            Jogo.Executar(() =>
            {
                VideoCena intro = Comecar(new VideoCena(Jogo.Game));
                GerenciadorDeAnimacao video = Ajuda.Campo<GerenciadorDeAnimacao>(intro, "video");
                Jogo.Quadro();
                Assert.Equal("1", video.animacaoAtual);
                Jogo.QuadrosAte(() => video.animacaoAtual == "2", 40);
                // Each of the 29 figures is allowed up to 40 frames, so the intro may run up to
                // about 29 × 40 = 1160 frames before the title.
                Jogo.QuadrosAte(() => video.animacaoAtual == "29", 29 * 40);
                Assert.Same(intro, Atual);
                Jogo.QuadrosAte(() => Atual is TitleCena, 60);
            });
        }

        [Fact]
        public void StartPulaAIntro()
        {
            Jogo.Executar(() =>
            {
                VideoCena intro = Comecar(new VideoCena(Jogo.Game));
                Jogo.Quadros(3);
                // Enter on the fourth frame skips straight to the title, and the video never
                // leaves its first figure.
                Jogo.Quadro(Keys.Enter);
                Jogo.QuadrosAte(() => Atual is TitleCena, 20);
                Assert.Equal("1", Ajuda.Campo<GerenciadorDeAnimacao>(intro, "video").animacaoAtual);
            });
        }

        [Fact]
        public void OTituloPiscaOPressStartEStartVaiParaOMenu()
        {
            Jogo.Executar(() =>
            {
                TitleCena titulo = Comecar(new TitleCena(Jogo.Game));
                Jogo.Quadro();
                // The blink flag, read after one frame, must flip after 16 more frames and flip
                // back after another 16, a period of 32 frames.
                bool mostra = Ajuda.Campo<bool>(titulo, "mostra");
                Jogo.Quadros(16);
                Assert.NotEqual(mostra, Ajuda.Campo<bool>(titulo, "mostra"));
                Jogo.Quadros(16);
                Assert.Equal(mostra, Ajuda.Campo<bool>(titulo, "mostra"));

                // Enter plays the confirm sound and starts the game's fade out, and the menu takes
                // over within 20 frames.
                Jogo.Quadro(Keys.Enter);
                Assert.Equal(SoundState.Playing, Sons.menu_enter.State);
                Assert.Equal("fade_out", Jogo.Game.fadeA.animacaoAtual);
                Jogo.QuadrosAte(() => Atual is MenuCena, 20);
            });
        }

        [Fact]
        public void OMenuEscolheComAsSetasMostraOsCreditosEComecaOLevel1()
        {
            Jogo.Executar(() =>
            {
                // The MainGame is shared by every test, so any fade left running by an earlier
                // test is cleared first.
                Jogo.Game.FadeReset();
                MenuCena menu = Comecar(new MenuCena(Jogo.Game));
                Jogo.Quadros(31);
                // The menu has run 31 frames before any key; one Down must then leave the
                // selection at 2 and play the select sound.
                Jogo.Quadro(Keys.Down);
                Assert.Equal(2, Ajuda.Campo<int>(menu, "selecionado"));
                Assert.Equal(SoundState.Playing, Sons.menu_select.State);
                Jogo.Quadro();
                // Each pair is a left-stick Y value and the selection expected after it. The stick
                // state goes straight to Controle and only the menu is updated. Stick up and
                // neutral both leave 2, and stick down gives 3.
                foreach ((float alavanca, int selecionado) in new[] { (1f, 2), (0f, 2), (-1f, 3) })
                {
                    Controle.Update(new KeyboardState(), new GamePadState(new GamePadThumbSticks(new Vector2(0, alavanca), Vector2.Zero),
                        new GamePadTriggers(), new GamePadButtons(), new GamePadDPad()));
                    menu.Update(Jogo.ProximoTempo());
                    Assert.Equal(selecionado, Ajuda.Campo<int>(menu, "selecionado"));
                }
                // Empty frames between the Down presses release the key. The selection stays at 3,
                // so Down does not go past the last entry.
                Jogo.Quadro();
                Jogo.Quadro(Keys.Down);
                Jogo.Quadro();
                Jogo.Quadro(Keys.Down);
                Assert.Equal(3, Ajuda.Campo<int>(menu, "selecionado"));

                // Enter on entry 3 opens the credits. While they show, Up does not change the
                // selection, and a later Enter closes them without leaving the menu.
                Jogo.Quadro(Keys.Enter);
                Jogo.QuadrosAte(() => Ajuda.Campo<bool>(menu, "mostrarCreditos"), 20);
                Jogo.Quadro(Keys.Up);
                Assert.Equal(3, Ajuda.Campo<int>(menu, "selecionado"));
                Jogo.Quadros(20);
                Jogo.Quadro(Keys.Enter);
                Jogo.QuadrosAte(() => !Ajuda.Campo<bool>(menu, "mostrarCreditos"), 20);
                Assert.Same(menu, Atual);

                Jogo.Quadros(20);
                // Up, followed by an empty frame, moves back to 2. Enter there loads a level scene
                // whose level is Level1.
                Jogo.Quadro(Keys.Up);
                Jogo.Quadro();
                Assert.Equal(2, Ajuda.Campo<int>(menu, "selecionado"));
                Jogo.Quadro(Keys.Enter);
                Jogo.QuadrosAte(() => Atual is LevelCena, 20);
                Assert.IsType<GBJam3.Cenas.Levels.Level1>(Ajuda.Campo<BaseLevel>(Atual, "_level"));
            });
        }

        [Fact]
        public void AoFimStartVoltaAoSplashSoDepoisDeTresSegundos()
        {
            Jogo.Executar(() =>
            {
                Jogo.Game.FadeReset();
                FimCena fim = Comecar(new FimCena(Jogo.Game));
                Assert.Equal(SoundState.Playing, Sons.musica_floresta.State);
                Jogo.Quadro();
                // An Enter on the second frame, followed by 30 more frames, still leaves the end
                // scene current. After 60 more frames (92 in all, just over 3 s at 30 fps), Enter
                // goes to the splash.
                Jogo.Quadro(Keys.Enter);
                Jogo.Quadros(30);
                Assert.Same(fim, Atual);
                Jogo.Quadros(60);
                Jogo.Quadro(Keys.Enter);
                Jogo.QuadrosAte(() => Atual is SplashCena, 20);
            });
        }
    }
}
