/*
 * Runs one scene at a time: Update and Draw go to the current scene only. TrocarCena swaps at
 * once; the old scene is unloaded and gets no further Update. A scene shown with CenaType.Fade
 * fades in from black through its own FadeUpdate and FadeDraw, drawn over it; TelaCheia shows it
 * straight.
 */
using Microsoft.Xna.Framework;

namespace ZenmeVel.Cenas
{
    public class GerenciadorDeCenas
    {
        private Game _game;
        private BaseCena _cenaAtual;
        private CenaType _tipo;

        public GerenciadorDeCenas(Game game, CenaType tipo, BaseCena cena)
        {
            _game = game;
            _tipo = tipo;
            _cenaAtual = cena;
        }

        public void Initialize()
        {
            IniciarCena(_tipo, _cenaAtual);
        }

        public void TrocarCena(CenaType tipo, BaseCena proximaCena)
        {
            _cenaAtual.Unload();
            IniciarCena(tipo, proximaCena);
        }

        private void IniciarCena(CenaType tipo, BaseCena cena)
        {
            _tipo = tipo;
            _cenaAtual = cena;
            _cenaAtual.FadeReset();
            _cenaAtual.alpha = 1.0f;
        }

        public void Update(GameTime gameTime)
        {
            if (_tipo == CenaType.Fade)
            {
                _cenaAtual.FadeUpdate(gameTime, FadeType.Fade_In);
            }
            _cenaAtual.Update(gameTime);
        }

        public void Draw(GameTime gameTime)
        {
            BaseCena cena = _cenaAtual;
            cena.Draw(gameTime);
            if (_tipo == CenaType.Fade && !cena.fimFadeIn)
            {
                cena.camera.Render.Begin();
                cena.FadeDraw();
                cena.camera.Render.End();
            }
        }
    }
}
