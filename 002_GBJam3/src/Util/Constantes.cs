using Microsoft.Xna.Framework;

namespace GBJam3.Util
{
    public class Constantes
    {
        /// <summary>
        /// Valor padrão da gravidade, pode ser valor diferente em algumas fases! Ajustar no metodo de inicializar do level.
        /// </summary>
        public static float Gravidade = 80;

        public static Vector2 DeslocamentoJogo = Vector2.Zero;

        public static int PixelsPorMetro = 16;

        public static bool DebugAtivo = false;

    }
}
