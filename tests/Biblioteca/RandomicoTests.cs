/*
 * Checks that reseeding Randomico replays the same sequence of floats, and that each helper stays
 * within its range.
 */
using Microsoft.Xna.Framework;
using Xunit;
using ZenmeVel.Util;

namespace Testes.Biblioteca
{
    public class RandomicoTests
    {
        [Fact]
        public void AMesmaSementeDaAMesmaSequenciaDentroDosLimites()
        {
            Randomico.Inicializar(42);
            float[] primeira = new float[200];
            for (int i = 0; i < primeira.Length; i++)
                primeira[i] = Randomico.Entre(2f, 4f);
            Randomico.Inicializar(42);
            for (int i = 0; i < primeira.Length; i++)
                Assert.Equal(primeira[i], Randomico.Entre(2f, 4f));
            Assert.All(primeira, x => Assert.InRange(x, 2f, 4f));

            for (int i = 0; i < 200; i++)
            {
                Assert.InRange(Randomico.Proximo(5), 0, 4);
                double d = Randomico.ProximoDouble();
                Assert.True(d >= 0 && d < 1);
                Vector2 v = Randomico.Entre(Vector2.Zero, new Vector2(10, 20));
                // Entre on vectors is expected to use one random fraction for both components.
                // With bounds (0,0) to (10,20), an X of 3.7 forces a Y of 7.4.
                Assert.Equal(v.X * 2, v.Y, 3);
                Assert.InRange(v.X, 0f, 10f);
            }
        }
    }
}
