/*
 * Builds the stage LevelChefe from TipoCenario.Chefao and Levels/LevelChefe.tmx, passing
 * LevelChefe and Fim to BaseLevel. Its constructor also stops musica_floresta.
 */
using GBJam3.Objetos;
using GBJam3.Objetos.Inimigos;
using ZenmeVel;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using ZenmeVel.Sprites;
using ZenmeVel.Sprites.Animacao;
using GBJam3.Objetos.Inimigos.Chefao;
using GBJam3.Util;

namespace GBJam3.Cenas.Levels
{
    public class LevelChefe : BaseLevel
    {
        public LevelChefe(MainGame game, LevelCena cena) : base(game, cena, TipoCenario.Chefao, "Levels/LevelChefe.tmx", Level.LevelChefe, Level.Fim)
        {
            Sons.musica_floresta.Stop();
        }
    }
}
