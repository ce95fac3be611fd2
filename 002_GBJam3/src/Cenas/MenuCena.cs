/*
 * Title menu with three entries, drawn as full-screen texture regions over a background; the
 * selected entry blinks. Entries 1 and 2 both start a fade-out, and a new LevelCena replaces the
 * menu once that fade-out has finished. Entry 3 also fades out, but on completion it toggles the
 * credits overlay and fades back in. Every button acts only on the frame it goes from released to
 * pressed, comparing Controle's current and previous state. Start is ignored for the first second
 * after the menu's first Update.
 */
using ZenmeVel.Cenas;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using ZenmeVel.TexturePacker;
using GBJam3.Util;
using MonoGameExtensions;
using ZenmeVel.Sprites.Animacao;
using ZenmeVel;

namespace GBJam3.Cenas
{
    public class MenuCena : BaseCena
    {

        /// <summary>
        /// Selected entry, kept within 1..3 by the up/down handling. Draw pairs 1 with newgame, 2
        /// with continuegame and 3 with credits.
        /// </summary>
        int selecionado = 1;

        TextureRegion back;
        TextureRegion newgame;
        TextureRegion continuegame;
        TextureRegion credits;
        TextureRegion tela_creditos;
        MainGame game;

        /// <summary>
        /// Game time of the last blink toggle. Once more than 0.4 s has passed, mostra flips and
        /// this is reset, so each entry shows and hides in roughly 0.4 s phases.
        /// </summary>
        float ultimoPisca;
        bool mostra;

        bool newgameSel;
        bool continuegameSel;
        bool creditsSel;
        bool mostrarCreditos;

        /// <summary>
        /// Set on the first Update, so inicioDela holds the game time at which the menu began
        /// updating rather than the time of construction.
        /// </summary>
        bool comecouAGambiarraMaluca;
        float inicioDela;

        bool irProLevel;

        /// <summary>
        /// Pending credits toggle that waits for the fade-out started by entry 3 to finish.
        /// </summary>
        bool swapDaGambiarra;


        public MenuCena(MainGame game) : base(game)
        {
            this.game = game;

            back = Texturas.a_menu.GetRegion("fundo-credits.png");
            newgame = Texturas.a_menu.GetRegion("new.png");
            continuegame = Texturas.a_menu.GetRegion("continue.png");
            credits = Texturas.a_menu.GetRegion("credits.png");
            tela_creditos = Texturas.a_menu.GetRegion("credits-screen.png");

            game.AtivarFadeIn();
            Sons.musica_floresta.Stop();
        }

        public override void Unload()
        {

        }

        public override void Update(GameTime gameTime)
        {
            if (!comecouAGambiarraMaluca){
                comecouAGambiarraMaluca = true;
                inicioDela = (float)gameTime.TotalGameTime.TotalSeconds;
            }

            if(gameTime.TotalGameTime.TotalSeconds > ultimoPisca + 0.4){
                ultimoPisca = (float)gameTime.TotalGameTime.TotalSeconds;
                mostra = !mostra;
            }


            // The one-second guard keeps a Start press from the previous scene from immediately
            // choosing an entry.
            if (Controle.Start & !Controle.StartAnterior & gameTime.TotalGameTime.TotalSeconds > inicioDela + 1)
            {
                if(selecionado==1){
                    game.AtivarFadeOut();
                    irProLevel = true;
                }else if(selecionado == 2){
                    game.AtivarFadeOut();
                    irProLevel = true;
                }else if(selecionado == 3){
                    swapDaGambiarra = true;
                    game.AtivarFadeOut();
                }
                Sons.menu_enter.Play();
            }

            // The flag is cleared before fading in, so the overlay toggles once per Start press
            // even while FadeOutFinalizado still reports true.
            if(game.FadeOutFinalizado & swapDaGambiarra)
            {
                swapDaGambiarra = false;
                game.AtivarFadeIn();
                mostrarCreditos = !mostrarCreditos;
            }
  

            // Selection is frozen while credits are shown, so the next Start still hits entry 3
            // and closes the overlay.
            if (Controle.Baixo & !Controle.BaixoAnterior & selecionado < 3 & !mostrarCreditos)
            {
                selecionado++;
                Sons.menu_select.Play();
            }

            if (Controle.Cima & !Controle.CimaAnterior & selecionado > 1 & !mostrarCreditos) {
                selecionado--;
                Sons.menu_select.Play();
            }

            // The switch needs both a finished fade-out and irProLevel, so a fade-out for the
            // credits never leads into a level.
            if(game.FadeOutFinalizado & gameTime.TotalGameTime.TotalSeconds > inicioDela + 1 & irProLevel)
            {
                MainGame.TrocarCena(new LevelCena(game));
            }
        }

        public override void Draw(GameTime gameTime)
        {
            camera.RenderBegin(null, SamplerState.PointClamp);


            camera.RenderDraw(Texturas.t_menu, back, Vector2.Zero, 0, Vector2.Zero, false);

            // An entry is hidden during the off phase of mostra only when it is the selected one.
            // That is what makes it blink.
            if(mostra | selecionado != 1)
                        camera.RenderDraw(Texturas.t_menu, newgame, Vector2.Zero, 0, Vector2.Zero, false);

            if (mostra | selecionado != 2)
                camera.RenderDraw(Texturas.t_menu, continuegame, Vector2.Zero, 0, Vector2.Zero, false);

            if (mostra | selecionado != 3)
                camera.RenderDraw(Texturas.t_menu, credits, Vector2.Zero, 0, Vector2.Zero, false);

            
            
            // Drawn after the entries so the credits screen covers them.
            if (mostrarCreditos) camera.RenderDraw(Texturas.t_menu, tela_creditos, Vector2.Zero, 0, Vector2.Zero, false);


            camera.RenderEnd();


        }
    }
}
