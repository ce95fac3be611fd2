/*
 * A static hazard. The sprite is drawn one pixel below the given position, while its 16x16 body
 * rectangle uses the unshifted position. It has no behaviour of its own from frame to frame.
 */
using Microsoft.Xna.Framework;
using ZenmeVel;
using ZenmeVel.Level;
using ZenmeVel.TexturePacker;
using GBJam3.Util;
using Microsoft.Xna.Framework.Content;

namespace GBJam3.Objetos
{
    public class Espinhos : BaseObjeto
    {
        public Espinhos(Camera camera, Vector2 posicao): base(camera, TipoObjeto.Espinho, new Vector2(posicao.X, posicao.Y+1))
        {
            _corpo = new Rectangle((int)posicao.X, (int)posicao.Y, 16, 16);
        }

        public override void UpdateObjeto(GameTime gameTime)
        {
            
        }

        public override void Draw(GameTime gameTime)
        {
            camera.RenderDraw(Texturas.t_objetos, Texturas.espinho, Posicao, 0);
        }
    }
}
