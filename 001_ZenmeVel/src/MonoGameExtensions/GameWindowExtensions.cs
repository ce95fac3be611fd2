/*
 * Moves the game window on screen through the window's own Position, which MonoGame's
 * DesktopGL window sets on its SDL window.
 */
using Microsoft.Xna.Framework;

namespace MonoGameExtensions
{
    public static class GameWindowExtensions
    {
        public static void SetPosition(this GameWindow window, Point position)
        {
            window.Position = position;
        }
    }
}
