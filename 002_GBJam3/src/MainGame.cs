using System;
using ZenmeVel;
using ZenmeVel.Cenas;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using MonoGameExtensions;
using GBJam3.Cenas;
using GBJam3.Objetos;
using GBJam3.Util;

namespace GBJam3
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public class MainGame : Game
    {
        GraphicsDeviceManager graphics;
        SpriteBatch spriteBatch;

        public static GerenciadorDeCenas Gerenciador;
        public static Vector2 ResolucaoAtual = new Vector2(480, 432);
        Vector2 ResolucaoBase = new Vector2(160, 144);
        Camera camera;
        Color fundo;

        //fade in/out
        public ZenmeVel.Sprites.Animacao.GerenciadorDeAnimacao fadeA;
        public bool FadeAtivo = false;
        public static Camera fadeCam;

        KeyboardState tecladoAnterior;

        bool resetetela = false;

        public MainGame()
            : base()
        {
            graphics = new GraphicsDeviceManager(this);
            Content.RootDirectory = "Content";

            graphics.PreferredBackBufferWidth = (int)ResolucaoAtual.X;
            graphics.PreferredBackBufferHeight = (int)ResolucaoAtual.Y;
            TargetElapsedTime = TimeSpan.FromSeconds(0.03333);
            graphics.SynchronizeWithVerticalRetrace = true;
            graphics.PreferMultiSampling = true;
            IsFixedTimeStep = true;
            Window.Title = "The Tale of Kelda - Beta";
            
        }

        /// <summary>
        /// Allows the game to perform any initialization it needs to before starting to run.
        /// This is where it can query for any required services and load any non-graphic
        /// related content.  Calling base.Initialize will enumerate through any components
        /// and initialize them as well.
        /// </summary>
        protected override void Initialize()
        {

            Window.SetPosition(new Point(
                (int)(GraphicsDevice.DisplayMode.Width / 2 - ResolucaoAtual.X / 2),
                (int)(GraphicsDevice.DisplayMode.Height / 2 - ResolucaoAtual.Y / 2)));
            base.Initialize();

            Gerenciador = new GerenciadorDeCenas(this, CenaType.TelaCheia, new SplashCena(this));
            Gerenciador.Initialize();

            fundo = new Color(36, 118, 92, 1);

            ZenmeVel.Util.Randomico.Inicializar(7 ^ DateTime.Now.Millisecond);

        }
        public void FadeReset()
        {
            fadeA.animacoes["fade_out"].Reset = true;
            fadeA.animacoes["fade_in"].Reset = true;
            FadeAtivo = false;
        }
        public void AtivarFadeIn()
        {
            FadeAtivo = true;
            fadeA.animacoes["fade_in"].Reset = true;
            fadeA.animacaoAtual = "fade_in";
        }
        public void AtivarFadeOut()
        {
            FadeAtivo = true;
            fadeA.animacoes["fade_out"].Reset = true;
            fadeA.animacaoAtual = "fade_out";
        }
        public bool FadeOutFinalizado
        {
            get
            {
                return fadeA.animacoes["fade_out"].Finalizada;
            }
        }
        public bool FadeInFinalizado
        {
            get
            {
                return fadeA.animacoes["fade_in"].Finalizada;
            }
        }

        /// <summary>
        /// LoadContent will be called once per game and is the place to load
        /// all of your content.
        /// </summary>
        protected override void LoadContent()

        {

            // Create a new SpriteBatch, which can be used to draw textures.
            spriteBatch = new SpriteBatch(GraphicsDevice);

            camera = new Camera(ResolucaoAtual, ResolucaoBase, ResolucaoBase, graphics, spriteBatch, ModoCamera.Centralizado, Vector2.Zero);
            fadeCam = new Camera(ResolucaoAtual, ResolucaoBase, ResolucaoBase, graphics, spriteBatch, ModoCamera.Centralizado, Vector2.Zero);

            Services.AddService(typeof(Camera), camera);

            Texturas.InicializarTexturas(Content);
            Sons.InicializarSons(Content);

            fadeA = new ZenmeVel.Sprites.Animacao.GerenciadorDeAnimacao(fadeCam);
            var fade_in_anim = new ZenmeVel.Sprites.Animacao.Animacao(Texturas.t_cenario, Texturas.fade_in, 12, 4, 160, 144);
            fade_in_anim.IsLoop = false;
            fadeA.AddAnimacao(fade_in_anim, "fade_in");
            var fade_out_anim = new ZenmeVel.Sprites.Animacao.Animacao(Texturas.t_cenario, Texturas.fade_out, 12, 4, 160, 144);
            fade_out_anim.IsLoop = false;
            fadeA.AddAnimacao(fade_out_anim, "fade_out");
            fadeA.animacaoAtual = "fade_in";

        }

        /// <summary>
        /// UnloadContent will be called once per game and is the place to unload
        /// game-specific content.
        /// </summary>
        protected override void UnloadContent()
        {
        }
        protected override void Update(GameTime gameTime)
        {
            Controle.Update(Keyboard.GetState(), GamePad.GetState(PlayerIndex.One));

            Gerenciador.Update(gameTime);

            base.Update(gameTime);

            tecladoAnterior = Keyboard.GetState();

            if (FadeAtivo)
            {
                fadeA.Update(gameTime);

                if (fadeA.animacaoAtual.Equals("fade_in") & fadeA.animacoes["fade_in"].Finalizada)
                {
                    FadeReset();
                }
            }
        }
        public static void TrocarCena(BaseCena proximaCena)
        {

            Gerenciador.TrocarCena(CenaType.Fade, proximaCena);

        }
        /// <summary>
        /// This is called when the game should draw itself.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Draw(GameTime gameTime)
        {
            graphics.GraphicsDevice.Clear(fundo);
            Gerenciador.Draw(gameTime);

            if (FadeAtivo)
            {
                fadeCam.RenderBegin(null, SamplerState.PointClamp);

                fadeA.Draw(Vector2.Zero, SpriteEffects.None);

                fadeCam.RenderEnd();
            }

            base.Draw(gameTime);
        }
    }
}
