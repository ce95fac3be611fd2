/*
 * Draws a filled, translucent rectangle for debugging by building a texture of the rectangle's
 * exact size and colour, once for each size and colour, and passing it to the camera at the
 * rectangle's corner.
 */
using System.Collections.Generic;
using ZenmeVel;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace GBJam3.Util
{
    public class Debug
    {
        /// <summary>
        /// Half grey at half alpha, used when no colour is passed.
        /// </summary>
        static Color corPadrao = new Color(0.5f, 0.5f, 0.5f, 0.5f);
        static Dictionary<(int, int, Color), Texture2D> texturas = new Dictionary<(int, int, Color), Texture2D>();

        public static void RenderRectangle(Camera camera, Rectangle delimitador, Color? cor = null)
        {
            if (!cor.HasValue)
            {
                cor = corPadrao;
            }

            Texture2D rectangleTexture;
            (int, int, Color) chave = (delimitador.Width, delimitador.Height, cor.Value);
            if (!texturas.TryGetValue(chave, out rectangleTexture))
            {
                Color[] color = new Color[delimitador.Width * delimitador.Height];
                for (int x = 0; x < delimitador.Width; x++)
                {
                    // Pixels are stored row by row, so column x of row y sits at index x + y * Width.
                    for (int y = 0; y < delimitador.Height; y++)
                        color[x + y * delimitador.Width] = cor.Value;
                }

                rectangleTexture = new Texture2D(camera.Graphics.GraphicsDevice, delimitador.Width, delimitador.Height);
                rectangleTexture.SetData(color);
                texturas[chave] = rectangleTexture;
            }
            camera.RenderDraw(rectangleTexture, new Vector2(delimitador.X, delimitador.Y), Color.White, 0f, Vector2.Zero);
        }
    }
}
