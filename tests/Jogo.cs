/*
 * The one MainGame of the test run, built as Program builds it and started with RunOneFrame, on
 * a thread of its own: MonoGame takes the thread that first touches it as its UI thread, and the
 * GL context belongs to it. Executar runs a test body there. Quadro runs one frame of the game's
 * own Update and Draw with a chosen GameTime, while the keys given are held in the keyboard list
 * that MonoGame's Keyboard.GetState reads. Cena is the scene the game's manager is running.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using GBJam3;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Testes
{
    public static class Jogo
    {
        public static readonly TimeSpan Passo = TimeSpan.FromSeconds(1 / 30.0);

        public static MainGame Game;
        public static TimeSpan Tempo = TimeSpan.FromSeconds(1);

        private static readonly BlockingCollection<Action> fila = new BlockingCollection<Action>();
        private static readonly MethodInfo update = typeof(Game).GetMethod("Update", BindingFlags.Instance | BindingFlags.NonPublic);
        private static readonly MethodInfo draw = typeof(Game).GetMethod("Draw", BindingFlags.Instance | BindingFlags.NonPublic);
        private static List<Keys> teclasSeguradas;
        private static int iniciado;

        private static void Iniciar()
        {
            BlockingCollection<Action> acoes = fila;
            new Thread(() => { foreach (Action acao in acoes.GetConsumingEnumerable()) acao(); }) { IsBackground = true }.Start();
            Executar(() =>
            {
                Game = new MainGame();
                Game.RunOneFrame();
                teclasSeguradas = (List<Keys>)typeof(Keyboard).GetField("_keys", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
            });
        }

        public static void Executar(Action acao)
        {
            if (Game == null && Interlocked.Exchange(ref iniciado, 1) == 0)
                Iniciar();
            ExceptionDispatchInfo erro = null;
            using (ManualResetEventSlim feito = new ManualResetEventSlim())
            {
                fila.Add(() =>
                {
                    try { acao(); }
                    catch (Exception e) { erro = ExceptionDispatchInfo.Capture(e is TargetInvocationException && e.InnerException != null ? e.InnerException : e); }
                    finally { feito.Set(); }
                });
                feito.Wait();
            }
            erro?.Throw();
        }

        public static object Cena { get { return Ajuda.Campo<object>(MainGame.Gerenciador, "_cenaAtual"); } }

        public static GameTime ProximoTempo()
        {
            Tempo += Passo;
            return new GameTime(Tempo, Passo);
        }

        public static void Quadro(params Keys[] teclas)
        {
            teclasSeguradas.Clear();
            teclasSeguradas.AddRange(teclas);
            GameTime gameTime = ProximoTempo();
            update.Invoke(Game, new object[] { gameTime });
            draw.Invoke(Game, new object[] { gameTime });
        }

        public static void Quadros(int quantos, params Keys[] teclas)
        {
            for (int i = 0; i < quantos; i++)
                Quadro(teclas);
        }

        /// <summary>Runs frames until the condition holds, failing after the given count.</summary>
        public static void QuadrosAte(Func<bool> condicao, int limite, params Keys[] teclas)
        {
            for (int i = 0; i < limite && !condicao(); i++)
                Quadro(teclas);
            Assert.True(condicao(), "the condition did not hold within " + limite + " frames");
        }
    }
}
