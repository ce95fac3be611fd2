/*
 * Wraps one shared, seeded Random so callers get repeatable numbers and ranges. Inicializar must
 * run before any other method, and the same seed gives the same sequence.
 */
using System;
using Microsoft.Xna.Framework;

namespace ZenmeVel.Util
{
    public static class Randomico
    {
        private static Random random;

        public static void Inicializar(int semente)
        {
            random = new Random(semente);
        }

        public static double ProximoDouble()
        {
            return random.NextDouble();
        }

        public static int Proximo(int valor)
        {
            return random.Next(valor);
        }

        /// <summary>
        /// Retorna um valor entre um mínimo e
        /// um máximo incluindo esses dois valores
        /// (min, max)
        /// </summary>
        /// <param name="min"></param>
        /// <param name="max"></param>
        /// <returns></returns>
        public static float Entre(float min, float max)
        {
            float x = (float)random.NextDouble();
            // NextDouble never returns 1, so draws of 0.999 or more snap to max; min 2, max 4 and
            // x 0.5 give 3.
            if (x >= 0.999)
                return min + (max - min);
            else
                return min + x * (max - min);
        }

        public static Vector2 Entre(Vector2 min, Vector2 max)
        {
            // One draw scales both components, so (0,0), (10,20) and x 0.5 give (5,10), on the
            // segment between them.
            float x = (float)random.NextDouble();
            if (x >= 0.999)
                return min + (max - min);
            else
                return min + x * (max - min);
        }
    }
}
