/*
 * Tags an Emissor by kind; EmissorPonto passes PONTO to its base.
 */
namespace ZenmeVel.Particulas
{
    public enum TipoEmissorNovo
    {
        LINHA,
        PONTO
    }
}
