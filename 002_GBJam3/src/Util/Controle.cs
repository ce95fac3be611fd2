/*
 * Keeps one shared snapshot of the game's buttons, built each frame from the keyboard and gamepad
 * states passed in, plus a copy of the previous frame's values. A fresh press is tested as a flag
 * that is true while its Anterior copy is false, as VideoCena does with Start. Each flag is raised
 * in one block and lowered in a separate block with the opposite test, so a held input stays true
 * across frames.
 */
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework;

namespace GBJam3.Util
{
    public static class Controle
    {
        #region Propriedades dos Botões
        /// <summary>
        /// Current and previous-frame values for the four directions; only Update writes the
        /// Anterior fields.
        /// </summary>
        public static bool Cima = false; public static bool Baixo = false; public static bool Esquerda = false; public static bool Direita = false; public static bool CimaAnterior = false; public static bool BaixoAnterior = false; public static bool EsquerdaAnterior = false; public static bool DireitaAnterior = false;
        public static bool Start = false; public static bool StartAnterior = false;
        public static bool Reset = false; public static bool ResetAnterior = false;
        public static bool A = false; public static bool AAnterior = false;
        public static bool B = false; public static bool BAnterior = false;
        static bool iniciado = false;
        static Vector2 posicaoInicial = Vector2.Zero;

        #endregion
        #region Update
        /// <summary>
        /// Atualiza o input do teclado e do controle. Sempre no início da cena.
        /// </summary>
        public static void Update(KeyboardState teclado, GamePadState controle)
        {
            #region Atualiza o estado anterior antes de atualizar o input
            // The copies are taken before new input is read. Reversing the order would make every
            // Anterior equal its current flag, and no press would ever register as new.
            StartAnterior = Start;
            ResetAnterior = Reset;


            CimaAnterior = Cima; BaixoAnterior = Baixo; EsquerdaAnterior = Esquerda; DireitaAnterior = Direita;
            AAnterior = A; BAnterior = B;
            #endregion
            #region Atualiza o input
            // Cima answers to Up, Space or the gamepad A button, while A and B below are read from
            // the keyboard only.
            if (teclado.IsKeyDown(Keys.Up) || teclado.IsKeyDown(Keys.Space) || controle.IsButtonDown(Buttons.A))
            {
                Cima = true;
            }

            // Only one direction can be raised per call, checked in the order Baixo, Esquerda,
            // Direita. With Down and Left both held, Left is not raised, though a direction that
            // is already true stays true until its release test passes.
            if (teclado.IsKeyDown(Keys.Down) || controle.ThumbSticks.Left.Y < -0.8)
            {
                Baixo = true;
            }
            else if (teclado.IsKeyDown(Keys.Left) || controle.ThumbSticks.Left.X < -0.8)
            {
                Esquerda = true;
            }
            else if (teclado.IsKeyDown(Keys.Right) || controle.ThumbSticks.Left.X > 0.8)
            {
                Direita = true;
            }

            if (teclado.IsKeyDown(Keys.Enter) || controle.IsButtonDown(Buttons.Start))
            {
                Start = true;
            }
            if (teclado.IsKeyDown(Keys.R))
            {
                Reset = true;
            }
            if (teclado.IsKeyDown(Keys.Z))
            {
                A = true;
            }
            if (teclado.IsKeyDown(Keys.X))
            {
                B = true;
            }

            if (teclado.IsKeyUp(Keys.Up) && teclado.IsKeyUp(Keys.Space) && controle.IsButtonUp(Buttons.A))
            {
                Cima = false;
            }
            // A stick value of exactly -0.8 passes neither this test nor the raising test, so the
            // flag keeps last frame's value.
            if (teclado.IsKeyUp(Keys.Down) && controle.ThumbSticks.Left.Y > -0.8 )
            {
                Baixo = false;
            }
            if (teclado.IsKeyUp(Keys.Left) && controle.ThumbSticks.Left.X > -0.8)
            {
                Esquerda = false;
            }
            if (teclado.IsKeyUp(Keys.Right) && controle.ThumbSticks.Left.X < 0.8)
            {
                Direita = false;
            }

            if (teclado.IsKeyUp(Keys.Enter) && controle.IsButtonUp(Buttons.Start))
            {
                Start = false;
            }
            if (teclado.IsKeyUp(Keys.R))
            {
                Reset = false;
            }
            if (teclado.IsKeyUp(Keys.Z))
            {
                A = false;
            }
            if (teclado.IsKeyUp(Keys.X))
            {
                B = false;
            }
            #endregion
        }
        #endregion
    }
}
