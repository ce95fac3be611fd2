/*
 * Builds the first level by handing the base level the forest scenario, the Levels/Level1.tmx map
 * and the Level1 and Level2 identifiers, then calls ConstantesJogador.ResetEnergia.
 */
using Microsoft.Xna.Framework;
using GBJam3.Util;
using Microsoft.Xna.Framework.Graphics;

namespace GBJam3.Cenas.Levels
{
    public class Level1 : BaseLevel
    {
        public Level1(MainGame game, LevelCena cena) : base(game, cena, TipoCenario.Floresta, "Levels/Level1.tmx", Level.Level1, Level.Level2)
        {
            ConstantesJogador.ResetEnergia();
        }
    }
}
