/*
 * Checks Camera's arithmetic on a 480x432 window over a 160x144 view, a scale of 3. It covers
 * centring on a point with and without clamping to the level, converting between world and screen
 * with position and zoom, sliding toward a point, and what RenderDraw puts on the target.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Xunit;
using ZenmeVel;
using ZenmeVel.TexturePacker;

namespace Testes.Biblioteca
{
    public class CameraTests
    {
        [Fact]
        public void OlharParaCentraOPontoDentroDoLevel()
        {
            Jogo.Executar(() =>
            {
                Camera camera = Ajuda.NovaCamera();
                camera.DimensaoLevel = new Vector2(640, 144);

                // 300*3 - 240 = 660 and 72*3 - 216 = 0 put the point at the window's centre; from
                // a zero position the returned difference equals the new position.
                Vector2 diferenca = camera.OlharPara(new Point(300, 72));
                Assert.Equal(new Vector2(660, 0), camera.Posicao);
                Assert.Equal(new Vector2(660, 0), diferenca);

                // 10*3 - 240 is negative, so both axes clamp to 0.
                camera.OlharPara(new Point(10, 10));
                Assert.Equal(Vector2.Zero, camera.Posicao);

                // 1890 - 240 = 1650 passes the level's right edge, 640*3 - 480 = 1440; y 600 - 216
                // is held at 144*3 - 432 = 0.
                camera.OlharPara(new Point(630, 200));
                Assert.Equal(new Vector2(1440, 0), camera.Posicao);

                // With true the clamp is skipped: 30 - 240 and 30 - 216.
                camera.OlharPara(new Point(10, 10), true);
                Assert.Equal(new Vector2(-210, -186), camera.Posicao);
            });
        }

        [Fact]
        public void TransformaMundoETelaComPosicaoEZoom()
        {
            Jogo.Executar(() =>
            {
                Camera camera = Ajuda.NovaCamera();
                Assert.Equal(Vector2.Zero, camera.DimensaoCena);
                camera.Posicao = new Vector2(30, 12);
                camera.UpdateTransform();
                // The centre is Posicao plus half the window, (240,216).
                Assert.Equal(new Vector2(270, 228), camera.PosicaoCentro);
                // At zoom 1 this gives 100 - 30 and 50 - 12.
                Assert.Equal(new Vector2(70, 38), camera.MundoParaTela(new Vector2(100, 50)));
                Vector2 mundo = camera.TelaParaMundo(new Vector2(70, 38));
                // The expected values are (70+30)/3 and (38+12)/3, compared to three decimal
                // places.
                Assert.Equal(100 / 3f, mundo.X, 3);
                Assert.Equal(50 / 3f, mundo.Y, 3);

                camera.Zoom = 0.5f;
                camera.UpdateTransform();
                // Zoom scales about Origem: that point stays put, and 100 units away from it
                // become 50.
                Assert.Equal(camera.Origem, camera.MundoParaTela(camera.Origem + camera.Posicao));
                Assert.Equal(camera.Origem + new Vector2(50, 0), camera.MundoParaTela(camera.Origem + camera.Posicao + new Vector2(100, 0)));

                camera.Limites = new Rectangle(0, 0, 320, 144);
                // Limites of 320x144 times the scale of 3.
                Assert.Equal(new Vector2(960, 432), camera.DimensaoCena);
            });
        }

        [Fact]
        public void MoverParaDeslizaAtePararNoPonto()
        {
            Jogo.Executar(() =>
            {
                Camera camera = Ajuda.NovaCamera();
                camera.Limites = null;
                Vector2 anterior;
                int passos = 0;
                do
                {
                    anterior = camera.Posicao;
                    camera.MoverPara(new Point(200, 100), 1 / 30f, 2);
                    passos++;
                } while (anterior != camera.Posicao && passos < 500);

                // At least 10 calls shows that it slides instead of jumping; fewer than 500 shows
                // that it comes to rest.
                Assert.InRange(passos, 10, 499);
                Vector2 alvo = new Vector2(200 * 3 - 240, 100 * 3 - 216);
                // It may stop up to 20 short of the target but must not pass it.
                Assert.InRange(camera.Posicao.X, alvo.X - 20, alvo.X);
                Assert.InRange(camera.Posicao.Y, alvo.Y - 20, alvo.Y);
            });
        }

        [Fact]
        public void RenderDrawDesenhaNaEscalaDaJanelaEPulaOQueEstaForaDaTela()
        {
            Jogo.Executar(() =>
            {
                Camera camera = Ajuda.NovaCamera();
                Texture2D textura = Ajuda.Textura(1, Color.Red, Color.Blue);
                TextureRegion azul = new TextureRegion { Bounds = new Rectangle(1, 0, 1, 1) };

                Color[] pixels = Ajuda.Desenhar(() =>
                {
                    camera.RenderBegin(null, SamplerState.PointClamp);
                    camera.RenderDraw(textura, new Vector2(10, 5), 0f, Vector2.Zero);
                    camera.RenderDraw(textura, azul, new Vector2(50, 40), 0);
                    camera.RenderDraw(textura, new Vector2(400, 5), 0f, Vector2.Zero);
                    camera.RenderEnd();
                });

                // The 2x1 texture at (10,5) covers pixels 30 to 35 across and 15 to 17 down: red
                // at x 30-32, blue at 33-35.
                Assert.Equal(Color.Red, Ajuda.Pixel(pixels, 31, 16));
                Assert.Equal(Color.Blue, Ajuda.Pixel(pixels, 35, 17));
                Assert.Equal(Color.Transparent, Ajuda.Pixel(pixels, 36, 16));
                // The blue region alone, at (50,40), covers 150 to 152 across and 120 to 122 down.
                Assert.Equal(Color.Blue, Ajuda.Pixel(pixels, 151, 121));
                Assert.Equal(Color.Transparent, Ajuda.Pixel(pixels, 153, 121));
                Assert.DoesNotContain(pixels, p => p != Color.Transparent && p != Color.Red && p != Color.Blue);
                // 18 pixels of the texture plus 9 of the region: the draw at x 400, 1200 on
                // screen, adds none, and point sampling mixes no colours.
                Assert.Equal(6 * 3 + 3 * 3, System.Array.FindAll(pixels, p => p != Color.Transparent).Length);

                camera.Zoom = 0.5f;
                pixels = Ajuda.Desenhar(() =>
                {
                    camera.RenderBegin(null, SamplerState.PointClamp);
                    camera.RenderDraw(textura, new Vector2(200, 5), 0f, Vector2.Zero);
                    camera.RenderEnd();
                });
                // At zoom 0.5 the draw at world x 200, which would sit at 600 and off the target,
                // lands at pixel 420.
                Assert.Equal(Color.Red, Ajuda.Pixel(pixels, 420, 116));

                camera.Zoom = 1f;
                // A green-tinting effect for RenderBegin; its projection maps the 480x432 target's
                // pixels, which a custom SpriteBatch effect must supply itself.
                BasicEffect verde = new BasicEffect(Jogo.Game.GraphicsDevice)
                {
                    TextureEnabled = true,
                    DiffuseColor = new Vector3(0, 1, 0),
                    Projection = Matrix.CreateOrthographicOffCenter(0, 480, 432, 0, 0, -1)
                };
                pixels = Ajuda.Desenhar(() =>
                {
                    camera.RenderBegin(verde, SamplerState.PointClamp);
                    camera.RenderDraw(Ajuda.Textura(1, Color.White), new Vector2(10, 5), 0f, Vector2.Zero);
                    camera.RenderEnd();
                });
                // White times the green diffuse colour gives pure green, which shows the effect
                // reached the batch.
                Assert.Equal(new Color(0, 255, 0), Ajuda.Pixel(pixels, 31, 16));
            });
        }
    }
}
