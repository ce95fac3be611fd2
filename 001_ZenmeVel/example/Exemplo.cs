/*
 * A short example of the library's particles: a line of point emitters along the bottom of the
 * screen, and a wood-splinter burst in the middle that starts again when it has died out. The
 * textures are made in code, so the example needs no content.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using ZenmeVel;
using ZenmeVel.Particulas;
using ZenmeVel.TexturePacker;

namespace Exemplo
{
    /// <summary>
    /// Shows the particles on a 160x144 view drawn three times larger: the line emitter runs the
    /// whole time, and the splinter burst is rebuilt whenever it is empty.
    /// </summary>
    public class Exemplo : Game
    {
        GraphicsDeviceManager graphics;
        Camera camera;
        EmissorLinha linha;
        /// <summary>
        /// Null until the first Update, then replaced each time its particle count drops to 0.
        /// </summary>
        GerenciadorDeParticula explosao;
        Texture2D pack;
        /// <summary>
        /// Two splinter shapes cut from the top-left of pack: a 3x1 bar and a 1x3 bar.
        /// </summary>
        TextureRegion[] lascas;

        public Exemplo()
        {
            graphics = new GraphicsDeviceManager(this);
            // 480x432 is three times the camera's 160x144 view in each direction.
            graphics.PreferredBackBufferWidth = 480;
            graphics.PreferredBackBufferHeight = 432;
        }

        /// <summary>
        /// Builds a lado by lado texture of one colour; lado 2 fills 4 pixels.
        /// </summary>
        private Texture2D Quadrado(int lado, Color cor)
        {
            Texture2D textura = new Texture2D(GraphicsDevice, lado, lado);
            Color[] dados = new Color[lado * lado];
            for (int i = 0; i < dados.Length; i++)
                dados[i] = cor;
            textura.SetData(dados);
            return textura;
        }

        protected override void LoadContent()
        {
            camera = new Camera(new Vector2(480, 432), new Vector2(160, 144), new Vector2(160, 144), graphics,
                new SpriteBatch(GraphicsDevice), ModoCamera.Centralizado, Vector2.Zero);
            camera.Reset();

            // Each emitted particle takes one of these at random: a 2x2 or a 1x1 square.
            List<Texture2D> texturas = new List<Texture2D> { Quadrado(2, new Color(139, 172, 15)), Quadrado(1, new Color(155, 188, 15)) };
            linha = new EmissorLinha(this, camera, texturas, SorteioVelocidadeParticulas.Aleatorio, new Vector2(10, 130), 140,
                TipoEmissorLinha.Horizontal_Direita, 7);
            linha.LimiteMaximoParticulas = 140;
            linha.PorcentagemEmissoresAtivos = 0.5f;
            foreach (EmissorPonto ponto in linha.EmissoresPonto)
            {
                // With these counts, rand.Next(0, 3) in EmissorPonto.Update gives 0, 1 or 2
                // particles per point on each Update.
                ponto.EmissoesMinimas = 0;
                ponto.EmissoesMaximas = 2;
            }
            linha.Ativo = true;
            // Must run after the loop above, because it copies each point's emission counts into
            // the emitter that replaces it.
            VelocidadesParaCima();

            pack = Quadrado(4, new Color(48, 98, 48));
            lascas = new[] { new TextureRegion { Bounds = new Rectangle(0, 0, 3, 1) }, new TextureRegion { Bounds = new Rectangle(0, 0, 1, 3) } };
        }

        /// <summary>The line's points start with empty lists; these make their particles rise.</summary>
        private void VelocidadesParaCima()
        {
            for (int i = 0; i < linha.EmissoresPonto.Count; i++)
            {
                EmissorPonto ponto = linha.EmissoresPonto[i];
                // Keeps the textures and position, and adds upward velocities, a (0, 10)
                // acceleration and a spin of 1 or -1; the empty last list makes Sortear give 0
                // angular acceleration.
                linha.EmissoresPonto[i] = new EmissorPonto(this, camera, ponto.Texturas, SorteioVelocidadeParticulas.Aleatorio, ponto.Posicao,
                    new List<Vector2> { new Vector2(-6, -30), new Vector2(0, -40), new Vector2(6, -30) },
                    new List<Vector2> { new Vector2(0, 10) }, new List<float> { 1f, -1f }, new List<float>())
                {
                    EmissoesMinimas = ponto.EmissoesMinimas,
                    EmissoesMaximas = ponto.EmissoesMaximas
                };
            }
        }

        protected override void Update(GameTime gameTime)
        {
            // Null on the first Update; afterwards a burst whose particles have all died is
            // replaced, so it starts again.
            if (explosao == null || explosao.QuantidadeParticulas == 0)
                explosao = new GerenciadorDeParticula(TipoEmissor.ExplosaoMadeira, pack, lascas, new Vector2(80, 60),
                    Vector2.Zero, Vector2.Zero, 0f, 0f, 0f, 0f, 40, 20, 60, 10);
            linha.Update(gameTime);
            explosao.Update(gameTime);
            base.Update(gameTime);
        }

        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Clear(new Color(15, 56, 15));
            // Point sampling keeps each scaled pixel a sharp block; both emitters draw between
            // RenderBegin and RenderEnd.
            camera.RenderBegin(null, SamplerState.PointClamp);
            linha.Draw();
            explosao.Draw(camera);
            camera.RenderEnd();
            base.Draw(gameTime);
        }

        public static void Main()
        {
            // using disposes the game when Run returns.
            using (Exemplo exemplo = new Exemplo())
                exemplo.Run();
        }
    }
}
