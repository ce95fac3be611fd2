/*
 * Checks Animacao's frame stepping with and without a loop, that GerenciadorDeAnimacao advances
 * and draws only the animation named by animacaoAtual, and how Sprite takes its body rectangle
 * from an animation frame or from a texture region. Drawn pixels are read back at the camera's
 * scale of 3.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Xunit;
using ZenmeVel.Sprites;
using ZenmeVel.Sprites.Animacao;
using ZenmeVel.TexturePacker;

namespace Testes.Biblioteca
{
    public class AnimacaoTests
    {
        /// <summary>
        /// In these tests each 0.12 s Update moves an Animacao built with 10 forward by one frame,
        /// while 0.05 s does not.
        /// </summary>
        private static GameTime umQuadro = Ajuda.Tempo(1, 0.12);

        [Fact]
        public void UmaAnimacaoEmLoopVoltaAoPrimeiroQuadro()
        {
            Jogo.Executar(() =>
            {
                Animacao animacao = new Animacao(Ajuda.Textura(28, Color.White), 10, 4, 32, 28, Point.Zero);
                animacao.IsLoop = true;
                // A 0.05 s step is too short to leave frame 0.
                animacao.Update(Ajuda.Tempo(1, 0.05));
                Assert.Equal(0, animacao.FrameAtual);
                for (int i = 1; i <= 3; i++)
                {
                    animacao.Update(umQuadro);
                    Assert.Equal(i, animacao.FrameAtual);
                }
                // From the last of 4 frames, a looping animation wraps to 0 and is not Finalizada.
                animacao.Update(umQuadro);
                Assert.Equal(0, animacao.FrameAtual);
                Assert.False(animacao.Finalizada);
            });
        }

        [Fact]
        public void UmaAnimacaoSemLoopParaNoUltimoQuadroAteOReset()
        {
            Jogo.Executar(() =>
            {
                Animacao animacao = new Animacao(Ajuda.Textura(28, Color.White), 10, 4, 32, 28, Point.Zero);
                // Six steps, more than the 3 needed to go from frame 0 to 3, leave it held on
                // frame 3.
                for (int i = 0; i < 6; i++)
                    animacao.Update(umQuadro);
                Assert.Equal(3, animacao.FrameAtual);
                Assert.True(animacao.Finalizada);

                // Setting Reset takes effect at once, before any Update.
                animacao.Reset = true;
                Assert.Equal(0, animacao.FrameAtual);
                Assert.False(animacao.Finalizada);
                animacao.Update(umQuadro);
                Assert.Equal(1, animacao.FrameAtual);
            });
        }

        [Fact]
        public void OGerenciadorSoAvancaEDesenhaAAnimacaoAtual()
        {
            Jogo.Executar(() =>
            {
                // A 4x1 strip of red, blue, green and yellow; parado reads columns 0-1 and andando
                // reads columns 2-3, one 1x1 frame each.
                Texture2D textura = Ajuda.Textura(1, Color.Red, Color.Blue, Color.Green, Color.Yellow);
                GerenciadorDeAnimacao gerenciador = new GerenciadorDeAnimacao(Ajuda.NovaCamera());
                gerenciador.AddAnimacao(new Animacao(textura, 10, 2, 1, 1, Point.Zero), "parado");
                gerenciador.AddAnimacao(new Animacao(textura, 10, 2, 1, 1, new Point(2, 0)), "andando");
                gerenciador.animacaoAtual = "parado";
                gerenciador.Update(umQuadro);

                // Switching the name neither steps the new animation nor resets the old one:
                // andando is still on frame 0 and parado stays on 1.
                gerenciador.animacaoAtual = "andando";
                Assert.Same(gerenciador.animacoes["andando"], gerenciador.AnimacaoAtual);
                Assert.Equal(0, gerenciador.AnimacaoAtual.FrameAtual);
                Assert.Equal(1, gerenciador.animacoes["parado"].FrameAtual);

                Color[] pixels = Ajuda.Desenhar(() =>
                {
                    Ajuda.Campo<ZenmeVel.Camera>(gerenciador, "_camera").RenderBegin(null, SamplerState.PointClamp);
                    gerenciador.Draw(new Vector2(1, 1), SpriteEffects.None);
                    gerenciador.Draw(new Vector2(5, 1), SpriteEffects.None, new Color(0, 0, 0, 255));
                    Ajuda.Campo<ZenmeVel.Camera>(gerenciador, "_camera").RenderEnd();
                });
                // World (1,1) at scale 3 covers pixels 3 to 5, so (4,4) shows andando's frame 0 in
                // green; the draw at (5,1) covers 15 to 17, and its black tint turns it black.
                Assert.Equal(Color.Green, Ajuda.Pixel(pixels, 4, 4));
                Assert.Equal(Color.Black, Ajuda.Pixel(pixels, 16, 4));
            });
        }

        [Fact]
        public void OCorpoDoSpriteVemDoQuadroDaAnimacaoOuDaRegiao()
        {
            Jogo.Executar(() =>
            {
                GerenciadorDeAnimacao gerenciador = new GerenciadorDeAnimacao(Ajuda.NovaCamera());
                gerenciador.AddAnimacao(new Animacao(Ajuda.Textura(28, Color.White), 10, 4, 32, 28, Point.Zero), "a");
                gerenciador.animacaoAtual = "a";
                Sprite animado = new Sprite(gerenciador, new Vector2(5, 6), 1f, Ajuda.NovaCamera());
                // The body is the position with the current frame's 32x28 size.
                Assert.Equal(new Rectangle(5, 6, 32, 28), animado.CorpoRect);

                Sprite regiao = new Sprite(new TextureRegion { Bounds = new Rectangle(10, 10, 16, 12) }, new Vector2(1, 2), Ajuda.NovaCamera());
                Assert.Equal(new Rectangle(1, 2, 16, 12), regiao.CorpoRect);
                // The origin is half of the region's 16x12 size.
                Assert.Equal(new Vector2(8, 6), regiao.Origem);
            });
        }
    }
}
