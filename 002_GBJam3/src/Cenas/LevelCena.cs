/*
 * Hosts the playable stages. It builds one BaseLevel subclass for the requested Level value, keeps
 * it as the active level, and forwards each frame's Update and Draw to it. Each level object
 * receives this scene, so it can call TrocarLevel itself. Choosing Fim builds no level and instead
 * hands a new FimCena to MainGame.TrocarCena, which switches scenes with a fade.
 */
using ZenmeVel.Cenas;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using ZenmeVel.Sprites.Animacao;
using GBJam3.Util;
using GBJam3.Objetos;
using GBJam3.Objetos.Inimigos;
using ZenmeVel;
using GBJam3.Cenas.Levels;

namespace GBJam3.Cenas
{
    public class LevelCena : BaseCena
    {
        MainGame game;
        Level levelAtual;

        /// <summary>
        /// Active stage. After a switch to Fim it keeps the previous level, because that case
        /// assigns nothing.
        /// </summary>
        BaseLevel _level;

        public LevelCena(MainGame game) : base(game)
        {

            this.game = game;

            // A new LevelCena always begins at Level1, so _level is already set before the first
            // Update or Draw.
            TrocarLevel(Level.Level1);

        }

        /// <summary>
        /// Each call builds a fresh level instance, so nothing held by the previous level object
        /// carries over. The old instance is simply dropped. A Level value with no case changes
        /// levelAtual but leaves _level untouched.
        /// </summary>
        public void TrocarLevel(Level novoLevel)
        {
            levelAtual = novoLevel;

            switch (levelAtual)
            {
                case Level.Level1:
                    _level = new Level1(game, this);
                    break;
                case Level.Level2:
                    _level = new Level2(game, this);
                    break;
                case Level.Level3:
                    _level = new Level3(game, this);
                    break;
                case Level.Level4:
                    _level = new Level4(game, this);
                    break;
                case Level.Level5:
                    _level = new Level5(game, this);
                    break;
                case Level.Level6:
                    _level = new Level6(game, this);
                    break;
                case Level.Level7:
                    _level = new Level7(game, this);
                    break;
                case Level.Level8:
                    _level = new Level8(game, this);
                    break;
                case Level.LevelChefe:
                    _level = new LevelChefe(game, this);
                    break;
                case Level.Fim:
                    MainGame.TrocarCena(new FimCena(game));
                    break;
            }
        }

        public override void Unload()
        {

        }

        public override void Update(GameTime gameTime)
        {
            // The null guard only matters if no level was ever built.
            if (_level != null)
            {
                _level.Update(gameTime);
            }
        }

        public override void Draw(GameTime gameTime)
        {
            if (_level != null)
            {
                _level.Draw(gameTime);
            }
        }
    }
}
