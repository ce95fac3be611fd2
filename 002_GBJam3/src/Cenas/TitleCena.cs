/*
 * Title screen that shows a background with a blinking "press start" prompt and moves to the menu
 * scene when Start is pressed. Timing in Update is measured from the first update's total game
 * time. One second after that, the game's fade flag is switched off, and only then is a Start
 * press accepted. A press starts a fade-out and plays the enter sound once, and when the game
 * reports the fade-out finished, MenuCena replaces this scene.
 */
using ZenmeVel.Cenas;
using ZenmeVel.TexturePacker;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using GBJam3;
using GBJam3.Util;

namespace GBJam3.Cenas
{
    public class TitleCena : BaseCena
    {
        private TextureRegion back;
        private TextureRegion start;
        MainGame game;
        float ultimoPisca;
        bool mostra;
        bool comecouAGambiarraMaluca;
        float inicioDela;
        bool desativou;
        bool ativouTroca;
        public TitleCena(MainGame game) : base(game)
        {
            this.game = game;
            back = Texturas.a_menu.GetRegion("title_screen.png");
            start = Texturas.a_menu.GetRegion("press-start.png");

            game.AtivarFadeIn();
        }
        public override void Unload()
        {
        }

        public override void Update(GameTime gameTime)
        {
            if (!comecouAGambiarraMaluca)
            {
                comecouAGambiarraMaluca = true;
                inicioDela = (float)gameTime.TotalGameTime.TotalSeconds;
            }

            // desativou limits this to a single assignment, made one second after the start time.
            if (gameTime.TotalGameTime.TotalSeconds > inicioDela + 1 && !desativou) { game.FadeAtivo = false; desativou = true; }

            // The prompt toggles every half second. ultimoPisca starts at zero, so the first frame
            // past 0.5 s of total game time flips it, and a flip at 4.2 s makes the next one come
            // after 4.7 s.
            if (gameTime.TotalGameTime.TotalSeconds > this.ultimoPisca + 0.5)
            {
                ultimoPisca = (float)gameTime.TotalGameTime.TotalSeconds;

                mostra = !mostra;
            }

            // Comparing with StartAnterior accepts only the frame the button goes down, so holding
            // Start does not retrigger, and ativouTroca blocks a second press during the fade-out.
            if (Controle.Start && !Controle.StartAnterior && gameTime.TotalGameTime.TotalSeconds > inicioDela + 1 && !ativouTroca)
            {
                game.AtivarFadeOut();
                ativouTroca = true;

                Sons.menu_enter.Play();
            }

            if (game.FadeOutFinalizado && gameTime.TotalGameTime.TotalSeconds > inicioDela + 1 && ativouTroca)
            {
                MainGame.TrocarCena(new MenuCena(game));
            }
        }
        public override void Draw(GameTime gameTime)
        {
            camera.RenderBegin(null, SamplerState.PointClamp);
            camera.RenderDraw(Texturas.t_menu, back, Vector2.Zero, 0, Vector2.Zero, false);
            if (this.mostra)
            {
                camera.RenderDraw(Texturas.t_menu, start, Vector2.Zero, 0, Vector2.Zero, false);
            }
            camera.RenderEnd();
        }
    }
}
