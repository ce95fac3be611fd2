/*
 * Checks that TextureAtlas turns each sprite element of an XML file into a TextureRegion, and that
 * Animacao cuts its frames from such a region of a pack rather than from the whole texture.
 */
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Xunit;
using ZenmeVel.Sprites.Animacao;
using ZenmeVel.TexturePacker;

namespace Testes.Biblioteca
{
    public class AtlasTests
    {
        private static TextureAtlas Atlas()
        {
            // Every call overwrites the same temp file, so each test reads a fresh one.
            string caminho = Path.Combine(Path.GetTempPath(), "atlas-teste.xml");
            File.WriteAllText(caminho,
                "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n<TextureAtlas imagePath=\"pack.png\" width=\"8\" height=\"4\">\n" +
                "    <sprite n=\"tira.png\" x=\"0\" y=\"2\" w=\"4\" h=\"2\"/>\n" +
                "    <sprite n=\"virado.png\" x=\"4\" y=\"0\" w=\"3\" h=\"5\" r=\"y\"/>\n</TextureAtlas>\n");
            return new TextureAtlas(caminho);
        }

        [Fact]
        public void OAtlasDaACadaNomeSuaRegiao()
        {
            TextureAtlas atlas = Atlas();
            TextureRegion tira = atlas.GetRegion("tira.png");
            Assert.Equal(new Rectangle(0, 2, 4, 2), tira.Bounds);
            Assert.Equal(Vector2.Zero, tira.OriginTopLeft);
            // The centre is half of w=4 and h=2.
            Assert.Equal(new Vector2(2, 1), tira.OriginCenter);
            Assert.Equal(new Vector2(4, 2), tira.OriginBottomRight);
            Assert.False(tira.Rotated);
            // Only r="y" sets Rotated.
            Assert.True(atlas.GetRegion("virado.png").Rotated);
        }

        [Fact]
        public void UmaAnimacaoCortaSeusQuadrosDaRegiao()
        {
            Jogo.Executar(() =>
            {
                Texture2D pack = new Texture2D(Jogo.Game.GraphicsDevice, 8, 4);
                Color[] dados = new Color[32];
                // Rows 2 and 3 (indices 16 to 31) are blue in columns 2 and 3, so inside the tira
                // region (0,2,4,2) frame 0 is red and frame 1 is blue.
                for (int i = 0; i < 32; i++)
                    dados[i] = i >= 16 && i % 8 >= 2 && i % 8 < 4 ? Color.Blue : Color.Red;
                pack.SetData(dados);

                Animacao animacao = new Animacao(pack, Atlas().GetRegion("tira.png"), 10, 2, 2, 2);
                Assert.Equal(new Vector2(2, 2), animacao.DimensaoFrame);
                // A 0.2 s step moves it to its last frame, 1.
                animacao.Update(Ajuda.Tempo(1, 0.2));

                ZenmeVel.Camera camera = Ajuda.NovaCamera();
                Color[] pixels = Ajuda.Desenhar(() =>
                {
                    camera.RenderBegin(null, SamplerState.PointClamp);
                    animacao.Draw(Vector2.Zero, SpriteEffects.None, camera);
                    camera.RenderEnd();
                });
                // Frame 1's 2x2 pixels at scale 3 fill (0,0) to (5,5); x 6 lies past them.
                Assert.Equal(Color.Blue, Ajuda.Pixel(pixels, 0, 0));
                Assert.Equal(Color.Blue, Ajuda.Pixel(pixels, 5, 5));
                Assert.Equal(Color.Transparent, Ajuda.Pixel(pixels, 6, 0));
            });
        }
    }
}
