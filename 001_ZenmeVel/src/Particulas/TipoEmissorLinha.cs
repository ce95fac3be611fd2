/*
 * Options passed to EmissorLinha's constructor; the example uses Horizontal_Direita.
 */
namespace ZenmeVel.Particulas
{
    public enum TipoEmissorLinha
    {
        Horizontal_Direita,
        Horizontal_Esquerda,
        Vertical_Baixo,
        Vertical_Cima
    }
}
