/*
 * Small helpers the tests share: a camera of the game's size over the game's own graphics device,
 * a texture of one colour per column, reading what a draw left on a render target, and reading a
 * private field of the object under test.
 */
using System;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using ZenmeVel;

namespace Testes
{
    public static class Ajuda
    {
        public static GraphicsDeviceManager Graficos
        {
            get { return (GraphicsDeviceManager)Jogo.Game.Services.GetService(typeof(IGraphicsDeviceManager)); }
        }

        public static Camera NovaCamera()
        {
            Camera camera = new Camera(new Vector2(480, 432), new Vector2(160, 144), new Vector2(160, 144), Graficos,
                new SpriteBatch(Jogo.Game.GraphicsDevice), ModoCamera.Centralizado, Vector2.Zero);
            camera.Reset();
            return camera;
        }

        public static Texture2D Textura(int altura, params Color[] colunas)
        {
            Texture2D textura = new Texture2D(Jogo.Game.GraphicsDevice, colunas.Length, altura);
            Color[] dados = new Color[colunas.Length * altura];
            for (int i = 0; i < dados.Length; i++)
                dados[i] = colunas[i % colunas.Length];
            textura.SetData(dados);
            return textura;
        }

        /// <summary>Runs a draw into a 480x432 target cleared to transparent and gives its pixels.</summary>
        public static Color[] Desenhar(Action desenho)
        {
            GraphicsDevice device = Jogo.Game.GraphicsDevice;
            using (RenderTarget2D alvo = new RenderTarget2D(device, 480, 432))
            {
                device.SetRenderTarget(alvo);
                device.Clear(Color.Transparent);
                desenho();
                device.SetRenderTarget(null);
                Color[] pixels = new Color[480 * 432];
                alvo.GetData(pixels);
                return pixels;
            }
        }

        public static Color Pixel(Color[] pixels, int x, int y)
        {
            return pixels[y * 480 + x];
        }

        public static T Campo<T>(object objeto, string nome)
        {
            for (Type tipo = objeto.GetType(); tipo != null; tipo = tipo.BaseType)
            {
                FieldInfo campo = tipo.GetField(nome, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (campo != null)
                    return (T)campo.GetValue(objeto);
            }
            throw new ArgumentException(nome);
        }

        public static GameTime Tempo(double total, double passo)
        {
            return new GameTime(TimeSpan.FromSeconds(total), TimeSpan.FromSeconds(passo));
        }
    }
}
