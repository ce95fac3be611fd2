/*
 * Names a scene fade's direction; GerenciadorDeCenas fades scenes in with Fade_In.
 */
namespace ZenmeVel.Cenas
{
    public enum FadeType
    {
        Fade_In,
        Fade_Out
    }
}
