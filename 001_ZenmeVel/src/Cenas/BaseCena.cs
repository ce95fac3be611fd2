/*
 * Base class for game scenes, which also handles fading the screen in and out. The constructor
 * gets the game's content manager and a Camera from the game services, resets the camera and loads
 * a texture to use as the fade overlay. Subclasses implement Unload, Update and Draw. FadeUpdate
 * moves alpha toward 0 (fade in) or past 1 (fade out) at a rate tied to elapsed time and sets a
 * flag when it finishes. FadeDraw draws the overlay in black at that alpha. Fim turns true once
 * either flag is set, and FadeReset clears both flags.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace ZenmeVel.Cenas
{
    public abstract class BaseCena
    {
        public ContentManager Content; //gerencia os arquivos de imagens do jogo
        public Camera camera;
        private Texture2D blankScreen;
        /// <summary>
        /// Starts at 1 so a new scene begins fully covered by the black overlay and can fade in
        /// from there.
        /// </summary>
        public float alpha = 1.0f;
        public bool fimFadeIn, fimFadeOut;
        public bool Fim
        {
            get
            {
                // Either finished fade counts, and it stays true until FadeReset is called.
                return (fimFadeIn || fimFadeOut);
            }
        }

        public Game game;

        public BaseCena(Game game)
        {
            this.game = game;
            Content = game.Content;
            // A Camera must already be registered as a service. GetService returns null otherwise,
            // and the Reset call then throws.
            camera = (Camera)game.Services.GetService(typeof(Camera));
            camera.Reset();

            blankScreen = Content.Load<Texture2D>("Texturas/Util/branco");
        }
        public abstract void Unload();

        public abstract void Update(GameTime gameTime);

        public abstract void Draw(GameTime gameTime);

        public void FadeUpdate(GameTime gameTime, FadeType fade)
        {
            switch (fade) 
            {
                case FadeType.Fade_In:
                    {
                        if (!fimFadeIn)
                        {
                            // At 0.0007 per millisecond, going from 1 to below 0.01 takes about
                            // 0.99 / 0.0007 ≈ 1414 ms, no matter the frame rate.
                            alpha -= ((float)gameTime.ElapsedGameTime.TotalMilliseconds * 0.0007f); 

                            if (alpha < 0.01)
                            {
                                fimFadeIn = true;
                                // Clamps to 0 so the overlay ends fully transparent instead of
                                // slightly negative.
                                alpha = 0.0f;
                            }
                        }
                    }
                    break;
                case FadeType.Fade_Out:
                    {
                        if (!fimFadeOut)
                        {
                            alpha += ((float)gameTime.ElapsedGameTime.TotalMilliseconds * 0.0007f); 

                            if (alpha > 1)
                            {
                                // Alpha is not clamped here and can end slightly above 1. The
                                // float Color constructor clamps it when drawing.
                                fimFadeOut = true;
                            }
                        }
                    }
                    break;
            }
        }

        public void FadeReset()
        {
            // Only the flags are cleared. Alpha keeps its last value, so a new fade starts from
            // wherever the previous one stopped.
            fimFadeIn = false;
            fimFadeOut = false;
        }

        public void FadeDraw()
        {
            // Draws the texture at its own size at the origin, tinted black with the current
            // alpha, through the camera's batch.
            camera.Render.Draw(blankScreen, Vector2.Zero, new Color(0.0f, 0.0f, 0.0f, alpha));
        }

        public void FadeDraw(SpriteBatch render)
        {
            // Same overlay, drawn with a SpriteBatch supplied by the caller, which must already be
            // between Begin and End.
            render.Draw(blankScreen, Vector2.Zero, new Color(0.0f, 0.0f, 0.0f, alpha));
        }
    }
}
