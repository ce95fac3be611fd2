/*
 * Stand-in for the Squared.Tiled map library, which no package registry serves: a small reader
 * of Tiled's .tmx XML with only what the game calls. It reads the map's size in tiles and the tile
 * size, each tile layer's CSV data (tile ids row by row) and each object group's objects.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace Squared.Tiled
{
    public class Map
    {
        public int Width;
        public int Height;
        public int TileWidth;
        public int TileHeight;
        /// <summary>Tile layers by name, in file order.</summary>
        public Dictionary<string, Layer> Layers = new Dictionary<string, Layer>();
        public Dictionary<string, ObjectGroup> ObjectGroups = new Dictionary<string, ObjectGroup>();

        public static Map Load(string path)
        {
            XElement raiz = XDocument.Load(path).Root;
            Map map = new Map
            {
                Width = Inteiro(raiz, "width"),
                Height = Inteiro(raiz, "height"),
                TileWidth = Inteiro(raiz, "tilewidth"),
                TileHeight = Inteiro(raiz, "tileheight")
            };
            foreach (XElement camada in raiz.Elements("layer"))
            {
                map.Layers[(string)camada.Attribute("name")] = new Layer
                {
                    Tiles = ((string)camada.Element("data")).Split(',').Select(id => int.Parse(id.Trim())).ToArray()
                };
            }
            foreach (XElement grupo in raiz.Elements("objectgroup"))
            {
                ObjectGroup objectGroup = new ObjectGroup { Name = (string)grupo.Attribute("name") };
                foreach (XElement o in grupo.Elements("object"))
                {
                    // Unnamed objects are keyed by their id, or by their order, so none replaces another.
                    string nome = (string)o.Attribute("name") ?? (string)o.Attribute("id") ?? objectGroup.Objects.Count.ToString();
                    if (objectGroup.Objects.ContainsKey(nome))
                        nome += "#" + objectGroup.Objects.Count;
                    objectGroup.Objects[nome] = new Object
                    {
                        X = Inteiro(o, "x"),
                        Y = Inteiro(o, "y"),
                        Width = Inteiro(o, "width"),
                        Height = Inteiro(o, "height")
                    };
                }
                map.ObjectGroups[objectGroup.Name] = objectGroup;
            }
            return map;
        }

        private static int Inteiro(XElement elemento, string atributo)
        {
            XAttribute valor = elemento.Attribute(atributo);
            return valor == null ? 0 : (int)double.Parse(valor.Value, CultureInfo.InvariantCulture);
        }
    }

    public class Layer
    {
        public int[] Tiles;
    }

    public class ObjectGroup
    {
        public string Name;
        public Dictionary<string, Object> Objects = new Dictionary<string, Object>();
    }

    public class Object
    {
        public int X;
        public int Y;
        public int Width;
        public int Height;
    }
}
