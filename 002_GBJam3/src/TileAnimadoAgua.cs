/*
 * A water tile that loops a calm animation and, at random moments, plays one bubbling pass before
 * returning to calm. Update makes a new roll every one to two seconds of game time and sets a flag
 * when the roll succeeds. While the flag is set, the bubbling animation stays current until it
 * ends. Draw renders whichever animation is current at the tile's position.
 */
using ZenmeVel.Sprites;
using Microsoft.Xna.Framework;
using GBJam3.Util;
using ZenmeVel.Sprites.Animacao;
using Microsoft.Xna.Framework.Graphics;
using ZenmeVel.Util;

namespace GBJam3
{
    public class TileAnimadoAgua : Sprite
    {
        /// <summary>
        /// Game time in seconds of the next roll; because it starts at 0, the first Update rolls at
        /// once.
        /// </summary>
        float proximaV;
        bool bolhadada;

        public TileAnimadoAgua(Vector2 posicao, TipoTileAnimado tipo, ZenmeVel.Camera camera)
            : base()
        {
            Posicao = posicao;
            
            this.Animacoes = new GerenciadorDeAnimacao(camera);
            
            Animacao deboa = new Animacao(Texturas.t_objetos, Texturas.agua_normal, 5, 4, 16, 16);
            deboa.IsLoop = true;
            Animacoes.AddAnimacao(deboa, "deboa");

            Animacao bolhando = new Animacao(Texturas.t_objetos, Texturas.agua_bolhando, 5, 4, 16, 16);
            bolhando.IsLoop = false;
            Animacoes.AddAnimacao(bolhando, "bolhando");

            Animacoes.animacaoAtual = "deboa";
        }

        public void Update(GameTime gameTime)
        {
            if (gameTime.TotalGameTime.TotalSeconds > proximaV)
            {
                proximaV = (float)gameTime.TotalGameTime.TotalSeconds + Randomico.Entre(1f, 2f);

                // About a coin flip: a roll between 1 and 100 that comes out above 50 starts a
                // bubble pass. A failed roll leaves a pass that is already running untouched.
                if (Randomico.Entre(1f, 100f) > 50f)
                {
                    bolhadada = true;
                }
            }

            if (bolhadada)
            {
                Animacoes.animacaoAtual = "bolhando";

                if (Animacoes.animacoes["bolhando"].Finalizada)
                {
                    bolhadada = false;
                    // Marks the one-shot animation for restart, so the next pass begins from its
                    // first frame instead of staying finished.
                    Animacoes.animacoes["bolhando"].Reset = true;
                }
            }
            else
            {
                Animacoes.animacaoAtual = "deboa";
            }

            Animacoes.Update(gameTime);
        }

        public void Draw()
        {
            Animacoes.Draw(Posicao, SpriteEffects.None);
        }
    }
}
