using GBJam3;
using GBJam3.Cenas;
using Microsoft.Xna.Framework;
using Xunit;

namespace Testes
{
    public class InicioTests
    {
        [Fact]
        public void OJogoAbreAJanelaEComecaNoSplash()
        {
            Jogo.Executar(() =>
            {
                Assert.Equal(new Point(480, 432), new Point(Jogo.Game.GraphicsDevice.PresentationParameters.BackBufferWidth, Jogo.Game.GraphicsDevice.PresentationParameters.BackBufferHeight));
                Assert.IsType<SplashCena>(MainGame.Gerenciador.CenaAtual);
            });
        }
    }
}
