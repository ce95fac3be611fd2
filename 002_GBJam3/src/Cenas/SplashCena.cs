/*
 * Shows a splash image for about three seconds, then fades out and hands control to the video
 * scene. The constructor loads the image region, stops the forest music if it is still playing and
 * starts a fade-in. Update drives all timing from the total game time, and Draw renders the single
 * region at the origin.
 */
using ZenmeVel.Cenas;
using ZenmeVel.TexturePacker;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using GBJam3;
using GBJam3.Util;
using Microsoft.Xna.Framework.Audio;

namespace GBJam3.Cenas
{
    public class SplashCena : BaseCena
    {
        private TextureRegion splash;
        MainGame game;
        double contadorFimFade = 0;
        bool dingleAtivo;

        public SplashCena(MainGame game) : base(game)
        {
            this.game = game;
            this.LoadContent();

            if (Sons.musica_floresta.State == SoundState.Playing)
            {
                Sons.musica_floresta.Stop();
            }

            game.AtivarFadeIn();
        }
        protected void LoadContent()
        {
            splash = Texturas.a_menu.GetRegion("splash.png");
        }
        public override void Unload()
        {
        }

        double iniciarFade = 1;
        double tempo;
        bool comecouAParada;
        float quandoComecou;
        bool saidai;

        public override void Update(GameTime gameTime)
        {
     
            // The start time is taken on the first Update rather than in the constructor, so the
            // three seconds count from when this scene begins updating.
            if (!comecouAParada)
            {
                comecouAParada = true;
                quandoComecou = (float)gameTime.TotalGameTime.TotalSeconds;
            }

            // saidai makes the fade-out fire once; for example, a start at 10.0 s begins the
            // fade-out on the first frame after 13.0 s.
            if (gameTime.TotalGameTime.TotalSeconds > quandoComecou + 3 && !saidai)
            {
                saidai = true;
                game.AtivarFadeOut();
            }

            // The switch waits for the game to report the fade-out finished, so VideoCena only
            // takes over after the fade completes.
            if (saidai && game.FadeOutFinalizado)
            {
                MainGame.TrocarCena(new VideoCena(game));
            }

        }
        public override void Draw(GameTime gameTime)
        {
            camera.RenderBegin(null, SamplerState.PointClamp);
            camera.RenderDraw(Texturas.t_menu, splash, Vector2.Zero, 0, Vector2.Zero, false);
            camera.RenderEnd();
        }
    }
}
