/*
 * Builds a drawable tile map from layers of 1-based tile ids. The tileset is sliced into equal
 * square frames numbered row by row. Each in-range id in each layer becomes a Tile placed by its
 * index in a row-major grid of linhas by colunas. Draw renders every Tile through the camera using
 * the frame given by its Tipo. The layer list is emptied during construction, so the Tile list is
 * the map data kept afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZenmeVel.TexturePacker;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace ZenmeVel.Level
{
    //Classe que representa a visualização do mapa em camadas
    public class Mapa
    {
        private Camera camera;
        private List<int[]> _layers;
        public List<Rectangle> corposColisao;

        public const int TIPO_NAO_ANDAVEL = 0;




        public Texture2D tileset;
        public Rectangle[] tileFrames; //Retângulos de frames
        public List<Tile> tiles; //Todos os tiles dos mapa com a devida posição na map
        //Informações do mapa
        public int linhas; //Quantidade de tiles por coluna
        public int colunas; //Quantidade de tiles por linha
        public int tileAltura; //Altura do tile em pixels
        public int tileLargura; //Largura do tile em pixels

        public Mapa(Camera camera, Texture2D tileset, List<int[]> layers, int linhas, int colunas, int tileDimensao)
        {
            this.camera = camera;
            _layers = layers;
            this.linhas = linhas;
            this.colunas = colunas;
            tileLargura = tileDimensao;
            tileAltura = tileDimensao;
            tiles = new List<Tile>();
            this.tileset = tileset;
            GerarTileFrames();
            CarregarMapa();
        }

        public void GerarTileFrames()
        {
            // A 64x32 tileset with 16-pixel tiles gives 4*2 = 8 frames: indices 0-3 on the first
            // row and 4-7 on the second. Partial tiles at the right or bottom edge are left out,
            // which the loop conditions below mirror.
            int quantidadeFrames = ((tileset.Width / tileLargura) * (tileset.Height / tileAltura));

            tileFrames = new Rectangle[quantidadeFrames];

            int i = 0;

            int width = tileset.Width;
            int height = tileset.Height;

            for (int y = 0; y + tileAltura <= height; y += tileAltura)
            {
                for (int x = 0; x + tileLargura <= width; x += tileLargura)
                {
                    tileFrames[i] = new Rectangle(x, y, tileLargura, tileAltura);
                    i++;
                }
            }
        }

        public void CarregarMapa()
        {
            if (tileset == null)
                throw new Exception("Imagem do mapa não foi carregada");


            int posicaoX = 0;
            int posicaoY = 0;

            int id = -1;

            bool naoDesenhar = true;

            for (int i = 0; i < _layers.Count; i++)
            {

                for (int j = 0; j < (linhas * colunas); j++)
                {
                    // Ids are 1-based, with 0 meaning empty. After subtracting 1, an empty cell
                    // becomes -1, and both it and any id past the frame count fall outside the
                    // check and are skipped.
                    id = _layers[i][j] - 1;

                    if (id >= 0 && id < (tileFrames.Length))
                    {
                        naoDesenhar = false;
                        // Row-major position. With colunas 10 and 16-pixel tiles, j=23 gives row
                        // 23/10=2, so y=32, and column 23-20=3, so x=48.
                        posicaoY = j / colunas * tileAltura;

                        posicaoX = (j - ((posicaoY / tileAltura) * colunas)) * tileLargura;

                        tiles.Add(new Tile(id, naoDesenhar, posicaoX, posicaoY, tileLargura, tileAltura));
                    }

                    naoDesenhar = true;

                }

            }

            // After reversal the first layer's tiles come last in the list, so Draw renders them
            // last.
            tiles.Reverse();
            // This clears the caller's list object, so the caller also sees it empty afterwards.
            _layers.Clear();
        }

        public void Draw()
        {
            for (int i = 0; i < tiles.Count; i++)
            {
                // Tipo holds the 0-based id stored in CarregarMapa and serves as the index into
                // tileFrames.
                int colunaSpriteSheet = tiles[i].Tipo;
                camera.RenderDraw(tileset, tiles[i].Posicao, tileFrames[colunaSpriteSheet], Color.White, 0, tiles[i].Origem, 1.0f, SpriteEffects.None);
            }
        }
    }
}
