/*
 * Kinds of preset effect for GerenciadorDeParticula, such as ExplosaoMadeira in the example.
 */
namespace ZenmeVel.Particulas
{
    public enum TipoEmissor
    {
        Fumaca,
        Vapor,
        ExplosaoMadeira
    }
}
