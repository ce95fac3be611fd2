/*
 * Checks the particle emitters. A line emitter spreads point emitters along a line and splits its
 * particle limit among them. A point emitter emits within a count range and drops dead particles.
 * A manager releases wood-chip particles in batches and draws them. Each body runs on the game's
 * thread through Jogo.Executar, with a camera and a small all-white texture, so drawn particles
 * show up as pixels with non-zero alpha.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Xunit;
using ZenmeVel;
using ZenmeVel.Particulas;
using ZenmeVel.TexturePacker;

namespace Testes.Biblioteca
{
    public class ParticulasTests
    {
        /// <summary>
        /// A new list on each call, so no two emitters are handed the same list object.
        /// </summary>
        private static List<Texture2D> Texturas()
        {
            return new List<Texture2D> { Ajuda.Textura(2, Color.White, Color.White) };
        }

        [Fact]
        public void ALinhaEspalhaSeusPontosEDivideOLimite()
        {
            Jogo.Executar(() =>
            {
                Camera camera = Ajuda.NovaCamera();
                EmissorLinha linha = new EmissorLinha(Jogo.Game, camera, Texturas(), SorteioVelocidadeParticulas.Sequencial,
                    new Vector2(10, 50), 100, TipoEmissorLinha.Horizontal_Direita, 4);
                // Four points over a length of 100 are 25 apart, starting at x 10: 10, 35, 60 and
                // 85, all at the start y.
                Assert.Equal(new[] { 10f, 35f, 60f, 85f }, linha.EmissoresPonto.Select(p => p.Posicao.X));
                Assert.All(linha.EmissoresPonto, p => Assert.Equal(50f, p.Posicao.Y));

                // Setting PosicaoLinha moves every point and keeps the 25 spacing from the new
                // start.
                linha.PosicaoLinha = new Vector2(0, 0);
                Assert.Equal(new[] { 0f, 25f, 50f, 75f }, linha.EmissoresPonto.Select(p => p.Posicao.X));

                EmissorLinha subindo = new EmissorLinha(Jogo.Game, camera, Texturas(), SorteioVelocidadeParticulas.Sequencial,
                    new Vector2(10, 50), 30, TipoEmissorLinha.Vertical_Cima, 3);
                // Vertical_Cima steps toward smaller y: a length of 30 over 3 points gives 50, 40
                // and 30.
                Assert.Equal(new[] { 50f, 40f, 30f }, subindo.EmissoresPonto.Select(p => p.Posicao.Y));

                // While the line itself is inactive, an update leaves all its points inactive.
                linha.LimiteMaximoParticulas = 100;
                linha.Update(Ajuda.Tempo(1, 0.1));
                Assert.All(linha.EmissoresPonto, p => Assert.False(p.Ativo));

                linha.Ativo = true;
                foreach (EmissorPonto ponto in linha.EmissoresPonto)
                {
                    // Setting both the minimum and the maximum to 10 makes each point emit exactly
                    // 10 per update.
                    ponto.EmissoesMinimas = 10;
                    ponto.EmissoesMaximas = 10;
                }
                linha.Update(Ajuda.Tempo(1, 0.1));
                Assert.All(linha.EmissoresPonto, p => Assert.True(p.Ativo));
                // The line's limit of 100 is split over 4 points, 25 each.
                Assert.All(linha.EmissoresPonto, p => Assert.Equal(25, p.LimiteMaximoParticulas));
                Assert.All(linha.EmissoresPonto, p => Assert.Equal(10, p.Particulas.Count));
                for (int i = 0; i < 5; i++)
                    linha.Update(Ajuda.Tempo(1, 0.01));
                // Five more updates of 10 each would give 60 particles, but each point stops at
                // its share of 25.
                Assert.All(linha.EmissoresPonto, p => Assert.Equal(25, p.Particulas.Count));
            });
        }

        [Fact]
        public void UmaLinhaAleatoriaLigaSoAPorcentagemPedida()
        {
            Jogo.Executar(() =>
            {
                EmissorLinha linha = new EmissorLinha(Jogo.Game, Ajuda.NovaCamera(), Texturas(), SorteioVelocidadeParticulas.Aleatorio,
                    Vector2.Zero, 100, TipoEmissorLinha.Horizontal_Esquerda, 10);
                // Horizontal_Esquerda steps toward smaller x: a length of 100 over 10 points puts
                // them 10 apart.
                Assert.Equal(new[] { 0f, -10f, -20f }, linha.EmissoresPonto.Take(3).Select(p => p.Posicao.X));
                linha.Ativo = true;
                // PorcentagemEmissoresAtivos decides how many points the Aleatorio line turns on,
                // and 0 turns none on.
                linha.PorcentagemEmissoresAtivos = 0f;
                linha.Update(Ajuda.Tempo(1, 0.1));
                Assert.All(linha.EmissoresPonto, p => Assert.False(p.Ativo));
                // Values above 1 are clamped to 1, which turns every point on.
                linha.PorcentagemEmissoresAtivos = 1.5f;
                Assert.Equal(1f, linha.PorcentagemEmissoresAtivos);
                linha.Update(Ajuda.Tempo(1, 0.1));
                Assert.All(linha.EmissoresPonto, p => Assert.True(p.Ativo));
            });
        }

        [Fact]
        public void OPontoEmiteEntreOMinimoEOMaximoEDescartaAsParticulasMortas()
        {
            Jogo.Executar(() =>
            {
                // Two linear velocities, a single 1f in the first float list, and the other lists
                // empty. Sequencial hands out the velocities in turn.
                EmissorPonto ponto = new EmissorPonto(Jogo.Game, Ajuda.NovaCamera(), Texturas(), SorteioVelocidadeParticulas.Sequencial,
                    new Vector2(20, 30), new List<Vector2> { new Vector2(10, 0), new Vector2(20, 0) }, new List<Vector2>(),
                    new List<float> { 1f }, new List<float>());
                ponto.EmissoesMinimas = 2;
                ponto.EmissoesMaximas = 4;
                ponto.LimiteMaximoParticulas = 1000;

                // While inactive, the point emits nothing and IsEmitiuParticulas stays false.
                ponto.Update(Ajuda.Tempo(1, 0.1));
                Assert.False(ponto.IsEmitiuParticulas);
                Assert.Empty(ponto.Particulas);

                ponto.Ativo = true;
                int antes = 0;
                for (int i = 0; i < 5; i++)
                {
                    ponto.Update(Ajuda.Tempo(1, 0.01));
                    // Each 0.01 s update must add between 2 and 4 particles, inclusive.
                    Assert.InRange(ponto.Particulas.Count - antes, 2, 4);
                    antes = ponto.Particulas.Count;
                }
                Assert.True(ponto.IsEmitiuParticulas);
                // The first particle moves at 10 along x for five updates of 0.01 s: 20 + 10 ×
                // 0.05 = 20.5. That result means it also moves during the update that emits it.
                Assert.Equal(20.5f, ponto.Particulas[0].Posicao.X, 3);
                // Sequencial cycles through the velocity list: 10, then 20, then 10 again.
                Assert.Equal(new Vector2(10, 0), ponto.Particulas[0].VelocidadeLinear);
                Assert.Equal(new Vector2(20, 0), ponto.Particulas[1].VelocidadeLinear);
                Assert.Equal(new Vector2(10, 0), ponto.Particulas[2].VelocidadeLinear);
                // Particles start with zero acceleration and with white scaled by 0.95.
                Assert.Equal(Vector2.Zero, ponto.Particulas[0].AceleracaoLinear);
                Assert.Equal(Color.White * 0.95f, ponto.Particulas[0].Cor);

                ponto.Ativo = false;
                // With emission off, one update as long as TEMPO_VIDA removes every particle.
                ponto.Update(Ajuda.Tempo(1, EmissorPonto.TEMPO_VIDA));
                Assert.Empty(ponto.Particulas);

                ponto.Ativo = true;
                // A limit of 3 caps the count, although five updates would emit at least 10.
                ponto.LimiteMaximoParticulas = 3;
                for (int i = 0; i < 5; i++)
                    ponto.Update(Ajuda.Tempo(1, 0.01));
                Assert.Equal(3, ponto.Particulas.Count);
            });
        }

        [Fact]
        public void AExplosaoDeMadeiraSoltaSuasLascasEElasSomem()
        {
            Jogo.Executar(() =>
            {
                // The chips are cut as regions from one texture. The second constructor below
                // takes whole textures instead.
                Texture2D pack = Ajuda.Textura(4, Color.White, Color.White, Color.White, Color.White);
                TextureRegion[] lascas = { new TextureRegion { Bounds = new Rectangle(0, 0, 2, 2) }, new TextureRegion { Bounds = new Rectangle(2, 2, 2, 2) } };
                GerenciadorDeParticula explosao = new GerenciadorDeParticula(TipoEmissor.ExplosaoMadeira, pack, lascas,
                    new Vector2(50, 50), Vector2.Zero, Vector2.One, 0f, 0f, 0f, 0.1f, 10, 5, 60, 10);
                // QuantidadeParticulas reports 10 from the start, before the chip list has been
                // filled.
                Assert.Equal(10, explosao.QuantidadeParticulas);

                explosao.Update(Ajuda.Tempo(1, 0.05));
                Assert.Equal(10, explosao.QuantidadeParticulas);
                explosao.Update(Ajuda.Tempo(1, 0.06));
                Assert.Equal(10, explosao.QuantidadeParticulas);
                // By a total of 0.11 s the private list holds the first 5 chips.
                Assert.Equal(5, Ajuda.Campo<List<Particula>>(explosao, "_particulas").Count);
                for (int i = 0; i < 3; i++)
                    explosao.Update(Ajuda.Tempo(1, 0.06));
                // Three more updates of 0.06 s bring the list to all 10.
                Assert.Equal(10, Ajuda.Campo<List<Particula>>(explosao, "_particulas").Count);

                Camera camera = Ajuda.NovaCamera();
                Color[] pixels = Ajuda.Desenhar(() =>
                {
                    camera.RenderBegin(null, SamplerState.PointClamp);
                    explosao.Draw(camera);
                    camera.RenderEnd();
                });
                // Drawing through the camera must leave at least one pixel with non-zero alpha.
                Assert.Contains(pixels, p => p.A > 0);

                for (int i = 0; i < 60; i++)
                    explosao.Update(Ajuda.Tempo(1, 0.01));
                // After sixty more updates of 0.01 s every chip is gone and the count is 0.
                Assert.Equal(0, explosao.QuantidadeParticulas);

                GerenciadorDeParticula porTexturas = new GerenciadorDeParticula(TipoEmissor.ExplosaoMadeira, new[] { pack },
                    new Vector2(50, 50), Vector2.Zero, Vector2.One, 0f, 0f, 0f, 0.1f, 5, 5, 60, 10);
                // The texture constructor releases 5 chips after a single 0.11 s update and draws
                // them as well.
                porTexturas.Update(Ajuda.Tempo(1, 0.11));
                Assert.Equal(5, Ajuda.Campo<List<Particula>>(porTexturas, "_particulas").Count);
                Assert.Contains(Ajuda.Desenhar(() =>
                {
                    camera.RenderBegin(null, SamplerState.PointClamp);
                    porTexturas.Draw(camera);
                    camera.RenderEnd();
                }), p => p.A > 0);
            });
        }
    }
}
