/*
 * Moves the game window on screen. It uses reflection to reach the OpenTK window object that
 * MonoGame holds privately, then sets that object's X and Y.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using System.Reflection;

namespace MonoGameExtensions
{
    public static class GameWindowExtensions
    {
        public static void SetPosition(this GameWindow window, Point position)
        {
            OpenTK.GameWindow form = window.GetForm();
            // When GetForm finds no OpenTK window, the call does nothing.
            if (form != null)
            {
                form.X = position.X;
                form.Y = position.Y;
            }
        }

        public static OpenTK.GameWindow GetForm(this GameWindow gameWindow)
        {
            var type = typeof(Microsoft.Xna.Framework.OpenTKGameWindow);
            var window = type.GetField("window", BindingFlags.Instance | BindingFlags.NonPublic);
            // Reads the non-public instance field named window on OpenTKGameWindow. The as cast
            // gives null when the stored value is not an OpenTK window.
            if (window != null)
                return window.GetValue(gameWindow) as OpenTK.GameWindow;
            return null;
        }
    }
}
