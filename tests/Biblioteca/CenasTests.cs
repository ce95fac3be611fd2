/*
 * Checks the scene base class's fade and the scene manager, using a scene subclass that only
 * counts its Update, Draw and Unload calls. Each body runs through Jogo.Executar on the thread
 * that owns the shared game, because scenes are built against Jogo.Game.
 */
using Microsoft.Xna.Framework;
using Xunit;
using ZenmeVel.Cenas;

namespace Testes.Biblioteca
{
    public class CenasTests
    {
        private class CenaDeTeste : BaseCena
        {
            /// <summary>
            /// Counters bumped by the overrides, so a test can tell whether the manager forwarded
            /// each call to this scene and how many times.
            /// </summary>
            public int updates, draws, unloads;

            public CenaDeTeste() : base(Jogo.Game) { }
            public override void Unload() { unloads++; }
            public override void Update(GameTime gameTime) { updates++; }
            public override void Draw(GameTime gameTime) { draws++; }
        }

        [Fact]
        public void FadeUpdateClareiaEEscureceACena()
        {
            Jogo.Executar(() =>
            {
                CenaDeTeste cena = new CenaDeTeste();
                int quadros = 0;
                // The 100-frame cap ends the loop if fimFadeIn never turns true, so the range
                // check fails instead of the test hanging.
                while (!cena.fimFadeIn && quadros < 100)
                {
                    cena.FadeUpdate(Ajuda.Tempo(quadros, 1 / 30.0), FadeType.Fade_In);
                    quadros++;
                }
                // At 1/30 s per frame, 40 to 45 frames is about 1.33 to 1.5 seconds for alpha to
                // fall to 0.
                Assert.InRange(quadros, 40, 45);
                Assert.Equal(0f, cena.alpha);
                Assert.True(cena.Fim);

                // FadeReset must clear Fim before the fade out. quadros keeps counting, so the cap
                // of 200 leaves the second loop about 155 to 160 frames.
                cena.FadeReset();
                Assert.False(cena.Fim);
                while (!cena.fimFadeOut && quadros < 200)
                {
                    cena.FadeUpdate(Ajuda.Tempo(quadros, 1 / 30.0), FadeType.Fade_Out);
                    quadros++;
                }
                Assert.True(cena.alpha > 1f);
                Assert.True(cena.Fim);
            });
        }

        [Fact]
        public void GerenciadorRodaUmaCenaETrocaNaHora()
        {
            Jogo.Executar(() =>
            {
                CenaDeTeste primeira = new CenaDeTeste();
                // Built with TelaCheia, the first scene is expected to stay fully opaque and to
                // get one Update and one Draw per manager call.
                GerenciadorDeCenas gerenciador = new GerenciadorDeCenas(Jogo.Game, CenaType.TelaCheia, primeira);
                gerenciador.Initialize();
                gerenciador.Update(Ajuda.Tempo(1, 0.1));
                gerenciador.Draw(Ajuda.Tempo(1, 0.1));
                Assert.Equal(1, primeira.updates);
                Assert.Equal(1, primeira.draws);
                Assert.Equal(1f, primeira.alpha);

                CenaDeTeste segunda = new CenaDeTeste();
                // The switch is immediate: the current scene field already holds the second scene,
                // and the first has been unloaded once, before any further frame runs.
                gerenciador.TrocarCena(CenaType.Fade, segunda);
                Assert.Same(segunda, Ajuda.Campo<BaseCena>(gerenciador, "_cenaAtual"));
                Assert.Equal(1, primeira.unloads);
                for (int i = 0; i < 50; i++)
                {
                    gerenciador.Update(Ajuda.Tempo(2 + i * 0.1, 0.1));
                    gerenciador.Draw(Ajuda.Tempo(2 + i * 0.1, 0.1));
                }
                // Fifty frames of 0.1 s (5 s) are enough to fade the second scene in to alpha 0,
                // and the first scene gets no more calls.
                Assert.Equal(1, primeira.updates);
                Assert.Equal(50, segunda.updates);
                Assert.Equal(50, segunda.draws);
                Assert.True(segunda.fimFadeIn);
                Assert.Equal(0f, segunda.alpha);
            });
        }

        [Fact]
        public void OFadeDoGerenciadorCobreACenaDePreto()
        {
            Jogo.Executar(() =>
            {
                CenaDeTeste cena = new CenaDeTeste();
                // With Fade, the manager is expected to draw a black cover over the scene. The
                // probe pixel (240, 216) is the centre of the 480 by 432 back buffer.
                GerenciadorDeCenas gerenciador = new GerenciadorDeCenas(Jogo.Game, CenaType.Fade, cena);
                gerenciador.Initialize();
                Color[] antes = Ajuda.Desenhar(() => gerenciador.Draw(Ajuda.Tempo(0, 0)));
                Assert.Equal(Color.Black, Ajuda.Pixel(antes, 240, 216));

                gerenciador.Update(Ajuda.Tempo(0.5, 0.5));
                Color meio = Ajuda.Pixel(Ajuda.Desenhar(() => gerenciador.Draw(Ajuda.Tempo(0.5, 0.5))), 240, 216);
                // Half a second in, the cover's alpha must be between 130 and 170 of 255.
                Assert.InRange(meio.A, 130, 170);

                gerenciador.Update(Ajuda.Tempo(2, 1.5));
                Color[] depois = Ajuda.Desenhar(() => gerenciador.Draw(Ajuda.Tempo(2, 1.5)));
                // After a further 1.5 s the cover is gone and the pixel is fully transparent.
                Assert.Equal(Color.Transparent, Ajuda.Pixel(depois, 240, 216));
            });
        }
    }
}
