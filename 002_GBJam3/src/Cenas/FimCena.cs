/*
 * Shows the end screen, a single image from the menu atlas. Construction starts a fade-in and
 * swaps the boss music for the forest track. Update keeps the player on this screen until Start is
 * pressed, then fades out and returns to SplashCena.
 */
using Microsoft.Xna.Framework;
using ZenmeVel.Cenas;
using ZenmeVel;
using Microsoft.Xna.Framework.Graphics;
using GBJam3.Util;
using Microsoft.Xna.Framework.Content;
using ZenmeVel.TexturePacker;

namespace GBJam3.Cenas
{
    public class FimCena : BaseCena
    {
        private TextureRegion back;

        private MainGame game;

        public FimCena(MainGame game) : base(game)
        {
            this.game = game;

            back = Texturas.a_menu.GetRegion("the-end.png");

            game.AtivarFadeIn();
            Sons.musica_chefao.Stop();
            Sons.musica_floresta.Play();
        }

        public override void Unload()
        {
            
        }

        private float ultimoPisca;
        private bool mostra;

        private bool comecouAGambiarraMaluca;

        private float inicioDela;

        public override void Update(GameTime gameTime)
        {
            // The first Update records the start time and points the camera at the origin, so the
            // image drawn at Vector2.Zero fills the view.
            if(!comecouAGambiarraMaluca)
            {
                comecouAGambiarraMaluca = true;
                inicioDela = (float)gameTime.TotalGameTime.TotalSeconds;
                camera.OlharPara(new Point(0, 0), false);
            }

            // Start counts only on the frame it is first pressed, and only after three seconds, so
            // a press held over from the previous scene does not skip the screen.
            if (Controle.Start && !Controle.StartAnterior && gameTime.TotalGameTime.TotalSeconds > inicioDela + 3)
            {
                game.AtivarFadeOut();
            }

            // The scene changes once the fade-out has finished and at least one second has passed
            // since the first Update.
            if(game.FadeOutFinalizado && gameTime.TotalGameTime.TotalSeconds > inicioDela + 1)
            {
                MainGame.TrocarCena(new SplashCena(game));
            }
        }
        
        public override void Draw(GameTime gameTime)
        {
            camera.RenderBegin(null, SamplerState.PointClamp);

            camera.RenderDraw(Texturas.t_menu, back, Vector2.Zero, 0); 

            camera.RenderEnd();
        }
    }
}
