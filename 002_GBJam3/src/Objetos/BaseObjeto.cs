/*
 * Base for level objects: a sprite carrying its camera, a type tag, a collision rectangle that
 * subclasses fill in and a removal flag. Update forwards to the subclass's UpdateObjeto, and each
 * subclass draws itself.
 */
using ZenmeVel;
using ZenmeVel.Sprites;
using ZenmeVel.Sprites.Animacao;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
namespace GBJam3.Objetos
{
    public abstract class BaseObjeto : Sprite
    {
        public Camera camera;

        public TipoObjeto tipo;

        protected Rectangle _corpo;

        /// <summary>
        /// Only set by objects to mark themselves; nothing in this class acts on it.
        /// </summary>
        public bool Remover;

        public Rectangle Corpo
        {
            get
            {
                return this._corpo;
            }
        }
        public BaseObjeto(Camera camera, TipoObjeto tipo, Vector2 posicao)
        {
            this.Posicao = posicao;
            this.camera = camera;
            this.tipo = tipo;
        }
        public void Update(GameTime gameTime)
        {
            this.UpdateObjeto(gameTime);
        }
        public abstract void UpdateObjeto(GameTime gameTime);
        public abstract void Draw(GameTime gameTime);
    }
}
