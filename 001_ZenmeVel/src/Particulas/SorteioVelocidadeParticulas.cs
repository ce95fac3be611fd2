/*
 * Picks how EmissorPonto reads its value lists: a random index, or each value in turn.
 */
namespace ZenmeVel.Particulas
{
    public enum SorteioVelocidadeParticulas
    {
        Aleatorio,
        Sequencial
    }
}
