/*
 * A map cell holding a type number, a walkable flag and its area. The constructor takes the
 * top-left corner and the size: Corpo keeps that corner, while Posicao is moved to the cell's
 * centre.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using ZenmeVel;
using ZenmeVel.Util;

namespace ZenmeVel.Level
{
    public class Tile
    {
        private Vector2 _posicao;
        private Vector2 _origem;
        private int _tipo;
        private bool _andavel;
        private Rectangle _corpo;
        private Rectangle _corpoPiso;

        public Vector2 Posicao
        {
            get { return _posicao; }
            set { _posicao = value; }
        }
        public Vector2 Origem
        {
            get { return _origem; }
        }
        public bool Andavel
        {
            get { return _andavel; }
            set { _andavel = value; }
        }
        public Rectangle Corpo
        {
            get { return _corpo; }
        }
        public Rectangle CorpoPiso
        {
            get { return _corpo; }
        }
        public int Tipo { get { return _tipo; } }

        public Tile(int tipo, bool andavel, int x, int y, int larguraTile, int alturaTile)
        {
            _tipo = tipo;
            _andavel = andavel;
            _posicao = new Vector2(x, y);
            // Integer division halves the size, so a 16x16 tile gets origin (8, 8) and a tile 15
            // wide gets 7.
            _origem = new Vector2(larguraTile / 2, alturaTile / 2);
            _corpo = new Rectangle((int)_posicao.X, (int)_posicao.Y, larguraTile, alturaTile);
            // Runs after Corpo is built, so the rectangle keeps the corner. For example, x=32,
            // y=48 at 16x16 gives Corpo (32, 48, 16, 16) and Posicao (40, 56).
            _posicao += _origem;
        }
    }
}
