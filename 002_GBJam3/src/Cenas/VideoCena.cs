/*
 * Plays the intro as 29 one-shot picture animations shown back to back, then moves to the title
 * screen. The constructor starts a fade-in and the forest music and builds the frame animations
 * from Texturas.intro. Update advances the frame key as each animation ends and starts a fade-out
 * when the last one ends or Start is newly pressed. It switches to TitleCena once that fade-out
 * finishes or 36 seconds have passed since the first Update.
 */
using System;
using ZenmeVel.Cenas;
using Microsoft.Xna.Framework.Media;
using ZenmeVel.Sprites.Animacao;
using GBJam3.Util;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using ZenmeVel.Sprites;

namespace GBJam3.Cenas
{
    public class VideoCena : BaseCena
    {
        MainGame game;
        private bool playVideo;
        private GerenciadorDeAnimacao video;
        /// <summary>
        /// Game time in seconds at the first Update, the base for the 36-second limit.
        /// </summary>
        private float inicio;
        private bool iniciou;
        private bool ativouFI;
        /// <summary>
        /// Set once the fade-out has been requested, so AtivarFadeOut is called only once.
        /// </summary>
        private bool ativouFO;

        public VideoCena(MainGame game)
            : base(game)
		{
            this.game = game;
            game.AtivarFadeIn();
            playVideo = true;
            InitIntro();

            Sons.musica_floresta.Play();
		}

        private void InitIntro()
        {
            video = new GerenciadorDeAnimacao(camera);

            for (int i = 0; i < 29; i++)
            {
                // Keys are the strings "1" to "29", so intro[0] is stored under "1".
                Animacao quadro = new Animacao(Texturas.intro[i], 11, 12, 160, 144, Point.Zero);
                quadro.IsLoop = false;
                video.AddAnimacao(quadro, (i + 1).ToString());
            }

            video.animacaoAtual = "1";
        }

        public override void Unload()
        {
            
        }

        public override void Update(GameTime gameTime)
        {
            if(!iniciou)
            {
                iniciou = true;
                inicio = (float)gameTime.TotalGameTime.TotalSeconds;
            }

            if((ativouFO && game.FadeOutFinalizado) || (gameTime.TotalGameTime.TotalSeconds > inicio + 36))
            {
                MainGame.TrocarCena(new TitleCena(game));
            }

            // Steps the key by one when the current animation ends, so "7" becomes "8". It stops
            // at "29", which then stays current.
            if (video.AnimacaoAtual.Finalizada && !video.animacaoAtual.Equals((29).ToString()))
                video.animacaoAtual = (int.Parse(video.animacaoAtual) + 1).ToString();

            if ((video.animacoes[29.ToString()].Finalizada || (Controle.Start && !Controle.StartAnterior)) && ativouFO==false)
            {
                game.AtivarFadeOut();
                ativouFO = true;
            }

            video.Update(gameTime);

        }

        public override void Draw(GameTime gameTime)
        {
            camera.RenderBegin(null, SamplerState.PointClamp);
                video.Draw(Vector2.Zero, SpriteEffects.None);
            camera.RenderEnd();
        }
    }
}
