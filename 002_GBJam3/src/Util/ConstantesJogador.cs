/*
 * Holds the heroine's hearts and power as static counters shared by the whole game. The add and
 * remove methods keep hearts between 0 and 5 and power between 0 and 10. ResetEnergia restores
 * both to full, and Vida is not changed here.
 */
using GBJam3.Util;

namespace GBJam3.Util
{
    public class ConstantesJogador
    {
        public static int Energia = 5;
        public static int Poder = 10;
        public static int Vida = 5;

        /// <summary>
        /// Remove o coração do Player
        /// </summary>
        public static void RemoverEnergia()
        {
            if (Energia > 0)
            {
                Energia--;
                // The hurt sound plays only when a heart is actually lost, never when hearts are
                // already 0.
                Sons.kelda_dano.Play();
            }
        }

        /// <summary>
        /// Add o coração do Player
        /// </summary>
        public static void AdicionarEnergia()
        {
            if (Energia < 5)
            {
                Energia++;
                
            }
            // This call sits outside the check, so a pickup still plays the collect sound when
            // hearts are already at 5.
            Sons.kelda_coleta.Play();
        }

        /// <summary>
        /// Remove o pontinho de poder do Player
        /// </summary>
        public static void RemoverPoder()
        {
            if (Poder > 0)
            {
                Poder--;
            }
        }

        /// <summary>
        /// Add o pontinho de poder do Player
        /// </summary>
        public static void AdicionarPoder()
        {
            if (Poder < 10)
            {
                Poder++;
            }
            Sons.kelda_coleta.Play();
        }

        /// <summary>
        /// Reseta a energia e o poder do jogador pra morrer
        /// </summary>
        public static void ResetEnergia()
        {
            Energia = 5;
            Poder = 10;
        }
    }
}
