namespace ZenmeVel.Cenas
{
    /// <summary>
    /// How GerenciadorDeCenas shows an incoming scene: straight (TelaCheia) or fading in from black.
    /// </summary>
    public enum CenaType
    {
        TelaCheia,
        Fade
    }
}
