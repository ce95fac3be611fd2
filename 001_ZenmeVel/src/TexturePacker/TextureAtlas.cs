/*
 * Reads a texture-packer atlas in the generic XML form: a TextureAtlas element holding one
 * sprite element per image, with its name (n), its area on the sheet (x, y, w, h) and r="y" when
 * the packer turned it. GetRegion gives the TextureRegion of a name.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using Microsoft.Xna.Framework;

namespace ZenmeVel.TexturePacker
{
    public class TextureAtlas
    {
        private Dictionary<string, TextureRegion> _regioes = new Dictionary<string, TextureRegion>();

        public TextureAtlas(string caminho)
        {
            foreach (XElement sprite in XDocument.Load(caminho).Root.Elements("sprite"))
            {
                int largura = (int)sprite.Attribute("w");
                int altura = (int)sprite.Attribute("h");
                _regioes[(string)sprite.Attribute("n")] = new TextureRegion
                {
                    Bounds = new Rectangle((int)sprite.Attribute("x"), (int)sprite.Attribute("y"), largura, altura),
                    OriginTopLeft = Vector2.Zero,
                    OriginCenter = new Vector2(largura / 2f, altura / 2f),
                    OriginBottomRight = new Vector2(largura, altura),
                    Rotated = (string)sprite.Attribute("r") == "y"
                };
            }
        }

        public TextureRegion GetRegion(string nome)
        {
            return _regioes[nome];
        }
    }
}
