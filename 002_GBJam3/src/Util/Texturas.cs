/*
 * Loads every sprite sheet, background and intro picture once and publishes them through static
 * fields that the rest of the game reads directly. InicializarTexturas must run with the game's
 * ContentManager before any scene or tile touches these fields, because they stay null until then.
 * Each of the three packs pairs a texture loaded through the content pipeline with a TextureAtlas
 * read from an XML file. Every TextureRegion is looked up in that XML by its image name. Drawing
 * code then passes a texture together with a region from the same pack, as the water tiles do with
 * t_objetos and the agua regions.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;
using ZenmeVel.TexturePacker;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Media;

namespace GBJam3.Util
{
    /// <summary>
    /// All members are static, so the process holds one shared set of assets, and a second
    /// InicializarTexturas call replaces every assigned field.
    /// </summary>
    public class Texturas
    {
        #region Objetos

        /// <summary>
        /// Atlas for the Objetos pack; its regions are areas of t_objetos and are only meaningful
        /// when drawn from that texture.
        /// </summary>
        public static TextureAtlas a_objetos;
        public static Texture2D t_objetos;
        /// <summary>
        /// Heroine animations and power effects, each a named area inside the Objetos sheet.
        /// </summary>
        public static TextureRegion jogador_idle;
        public static TextureRegion jogador_walk;
        public static TextureRegion jogador_jump;
        public static TextureRegion jogador_hit;
        public static TextureRegion jogador_damage;
        public static TextureRegion jogador_atacando_longe;
        public static TextureRegion jogador_morrendo;
        public static TextureRegion jogador_efeito_impulso;
        public static TextureRegion jogador_efeito_queda;
        public static TextureRegion jogador_tiro;
        public static TextureRegion jogador_carregando;
        public static TextureRegion jogador_carregado;

        public static TextureRegion esqueleto_walk;
        public static TextureRegion esqueleto_hit;
        public static TextureRegion esqueleto_idle;
        public static TextureRegion esqueleto_morte;

        public static TextureRegion arqueiro_walk;
        public static TextureRegion arqueiro_prepara;
        public static TextureRegion arqueiro_idle;
        public static TextureRegion arqueiro_ataca;
        public static TextureRegion arqueiro_morte;
        public static TextureRegion arqueiro_tiro;

        public static TextureRegion voador_voando;
        public static TextureRegion voador_batendo;
        public static TextureRegion voador_morrendo;

        public static TextureRegion feedback_morte_inimigo;
        public static TextureRegion espinho;
        public static TextureRegion vaso;
        public static TextureRegion vaso_quebrando;

        /// <summary>
        /// Boss frames; the dash and the jump are each split into two regions.
        /// </summary>
        public static TextureRegion chefao_dash_1;
        public static TextureRegion chefao_dash_2;
        public static TextureRegion chefao_fogo;
        public static TextureRegion chefao_parado;
        public static TextureRegion chefao_pulo_1;
        public static TextureRegion chefao_pulo_2;
        public static TextureRegion chefao_soco_terremoto;
        public static TextureRegion chefao_terremoto;
        public static TextureRegion chefao_dano;
        public static TextureRegion chefao_morte;

        public static TextureRegion terremoto;
        public static TextureRegion bola_fogo;
        #endregion

        #region Cenario
        /// <summary>
        /// Cenario atlas and sheet, holding the backgrounds and the fade overlays.
        /// </summary>
        public static TextureAtlas a_cenario;
        public static Texture2D t_cenario;
        public static TextureRegion fundo_floresta_1;
        public static TextureRegion fundo_floresta_2;
        public static TextureRegion fundo_castelo_1;
        public static TextureRegion fundo_castelo_2;
        public static TextureRegion fundo_chefe_1;
        public static TextureRegion fundo_chefe_2;
        public static TextureRegion fundo_chefe_3;
        public static TextureRegion fade_in;
        public static TextureRegion fade_out;
        public static TextureRegion item_brilho;
        public static TextureRegion item_coracao;
        #endregion

        #region Menu
        /// <summary>
        /// Menu pack regions, drawn from t_menu: game-over screen, HUD background and icons, the
        /// dark overlay and the start prompt.
        /// </summary>
        public static TextureAtlas a_menu;
        public static Texture2D t_menu;
        public static TextureRegion gameover;
        public static TextureRegion hud;
        public static TextureRegion hud_energia;
        public static TextureRegion hud_coracao;
        public static TextureRegion escuro;
        public static TextureRegion start;
        #endregion

        public static Video video_intro;
        /// <summary>
        /// The water regions also come from the Objetos atlas; TileAnimadoAgua builds its calm and
        /// bubbling animations from them.
        /// </summary>
        public static TextureRegion agua_normal;
        public static TextureRegion agua_bolhando;
        /// <summary>
        /// Intro pictures in playback order, with index 0 holding picture 1; VideoCena reads
        /// exactly the first 29 entries.
        /// </summary>
        public static List<Texture2D> intro;

        /// <summary>
        /// Loads the packs in the order Objetos, Cenario, Menu, then the water regions and the
        /// intro pictures. If a Content.Load call throws, the method stops there and every field
        /// assigned after that point stays null.
        /// </summary>
        public static void InicializarTexturas(ContentManager Content)
        {
            //Objetos do jogo
            t_objetos = Content.Load<Texture2D>("Texturas/Packs/Objetos");
            // The atlas XML is opened by a path that includes the Content folder, while
            // Content.Load takes asset names relative to the content root. Moving or renaming a
            // pack therefore means changing both strings.
            a_objetos = new TextureAtlas("Content/Texturas/Packs/xml/Objetos.xml");

            // Region keys must match the image names inside Objetos.xml exactly, including the
            // .png suffix.
            jogador_idle = a_objetos.GetRegion("kelda_idle.png");
            jogador_walk = a_objetos.GetRegion("kelda_walk.png");
            jogador_jump = a_objetos.GetRegion("kelda_jump.png");
            jogador_hit = a_objetos.GetRegion("kelda_melee_pwr.png");
            jogador_damage = a_objetos.GetRegion("kelda_damage.png");
            jogador_atacando_longe = a_objetos.GetRegion("kelda_ranged_pwr.png");
            jogador_morrendo = a_objetos.GetRegion("kelda_death.png");
            jogador_efeito_impulso = a_objetos.GetRegion("poder_impulso.png");
            jogador_efeito_queda = a_objetos.GetRegion("poder_queda.png");
            jogador_tiro = a_objetos.GetRegion("poder_ranged_tiro.png");
            jogador_carregando = a_objetos.GetRegion("poder_ranged_carga.png");
            jogador_carregado = a_objetos.GetRegion("poder_ranged_energia.png");

            esqueleto_walk = a_objetos.GetRegion("esqueleto_walk.png");
            esqueleto_hit = a_objetos.GetRegion("esqueleto_hit.png");
            esqueleto_idle = a_objetos.GetRegion("esqueleto_idle.png");
            esqueleto_morte = a_objetos.GetRegion("esqueleto_morte.png");

            arqueiro_idle = a_objetos.GetRegion("arqueiro_idle.png");
            arqueiro_prepara = a_objetos.GetRegion("arqueiro_prepara.png");
            arqueiro_walk = a_objetos.GetRegion("arqueiro_walk.png");
            arqueiro_ataca = a_objetos.GetRegion("arqueiro_atira.png");
            arqueiro_morte = a_objetos.GetRegion("arqueiro_morte.png");
            arqueiro_tiro = a_objetos.GetRegion("flecha.png");

            voador_voando = a_objetos.GetRegion("banshee_voando.png");
            voador_batendo = a_objetos.GetRegion("banshee_atacando.png");
            voador_morrendo = a_objetos.GetRegion("banshee_morrendo.png");

            feedback_morte_inimigo = a_objetos.GetRegion("inimigos_feed_dano.png");

            espinho = a_objetos.GetRegion("espinho1.png");

            vaso = a_objetos.GetRegion("vaso.png");
            vaso_quebrando = a_objetos.GetRegion("vaso_quebra.png");

            chefao_dash_1 = a_objetos.GetRegion("donzie_dash_1.png");
            chefao_dash_2 = a_objetos.GetRegion("donzie_dash_2.png");
            chefao_fogo = a_objetos.GetRegion("donzie_fogo.png");
            chefao_parado = a_objetos.GetRegion("donzie_parado.png");
            chefao_pulo_1 = a_objetos.GetRegion("donzie_pulo_1.png");
            chefao_pulo_2 = a_objetos.GetRegion("donzie_pulo_2.png");
            chefao_soco_terremoto = a_objetos.GetRegion("donzie_soco_terremoto.png");
            chefao_dano = a_objetos.GetRegion("donzie_dano.png");
            chefao_morte = a_objetos.GetRegion("donzie_morte.png");

            terremoto = a_objetos.GetRegion("terremoto.png");
            bola_fogo = a_objetos.GetRegion("fogo.png");

            // The Cenario pack is loaded the same way as Objetos: the texture through the content
            // pipeline and the atlas from its XML path.
            t_cenario = Content.Load<Texture2D>("Texturas/Packs/Cenario");
            a_cenario = new TextureAtlas("Content/Texturas/Packs/xml/Cenario.xml");
            fundo_floresta_1 = a_cenario.GetRegion("fundofloresta1.png");
            fundo_floresta_2 = a_cenario.GetRegion("fundofloresta2.png");
            fundo_castelo_1 = a_cenario.GetRegion("fundocastelo1.png");
            fundo_castelo_2 = a_cenario.GetRegion("fundocastelo2.png");
            fundo_chefe_1 = a_cenario.GetRegion("fundochefao.png");
            fundo_chefe_2 = a_cenario.GetRegion("nuvens.png");
            fundo_chefe_3 = a_cenario.GetRegion("fundolua.png");
            fade_in = a_cenario.GetRegion("fade_in.png");
            fade_out = a_cenario.GetRegion("fade_out.png");
            // These two item regions are looked up in a_objetos, not a_cenario, so they must be
            // drawn with t_objetos despite being declared in the Cenario group.
            item_brilho = a_objetos.GetRegion("item_energia.png");
            item_coracao = a_objetos.GetRegion("heart.png");

            t_menu = Content.Load<Texture2D>("Texturas/Packs/Menu");
            a_menu = new TextureAtlas("Content/Texturas/Packs/xml/Menu.xml");
            gameover = a_menu.GetRegion("game-over.png");
            hud = a_menu.GetRegion("hud_fundo.png");
            hud_energia = a_menu.GetRegion("hud_energy.png");
            hud_coracao = a_menu.GetRegion("hud_heart.png");
            escuro = a_menu.GetRegion("escuro.png");
            start = a_menu.GetRegion("press-start.png");

            agua_normal = a_objetos.GetRegion("liquido_onda.png");
            agua_bolhando = a_objetos.GetRegion("liquido_bolha.png");

            // A new list is created on each call, so running the method again does not append a
            // second set of frames.
            intro = new List<Texture2D>();

            // Loads 29 pictures named 1 to 29; for i = 0 the asset is "Texturas/Intro/1" and
            // it lands at intro[0]. VideoCena builds its 29 animations with the same count, so the
            // two loops must change together.
            for (int i = 0; i < 29; i++)
            {
                intro.Add(Content.Load<Texture2D>("Texturas/Intro/" + (i + 1)));
            }
        }
    }
}
