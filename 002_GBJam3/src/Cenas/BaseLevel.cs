/*
 * Turns a Tiled map into a playable level and runs it each frame. Construction loads the map and
 * its collision rectangles, then spawns the player, enemies, objects, death zones, the exit zone
 * and water tiles from named object groups, and then sets up backgrounds, fades and music. Update
 * moves the player, the camera and the parallax backgrounds, then updates enemies, their effects,
 * objects and shots, and prunes the ones flagged for removal. Touching the exit starts a fade-out
 * and an automatic walk that ends in gameCena.TrocarLevel(proximoLevel). A death with the fade-out
 * finished sends the camera to the player, then plays a game-over animation where Start reloads
 * levelAtual.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using ZenmeVel;
using ZenmeVel.Sprites;
using ZenmeVel.Sprites.Animacao;
using ZenmeVel.Level;
using ZenmeVel.Util;
using Squared.Tiled;
using GBJam3.Util;
using GBJam3.Objetos;
using GBJam3.Objetos.Inimigos.Chefao;

namespace GBJam3.Cenas
{
    /// <summary>
    /// Base for the game's levels: a subclass supplies the map path, the scenery type and the Level
    /// values used to restart the level or move to the next one.
    /// </summary>
    public abstract class BaseLevel
    {
        #region [ Campos ]
        
        private MainGame _game;
        private ContentManager _content;
        private Camera _camera;
        private Jogador _jogador;
        private LevelCena _gamecena;
        public Texture2D _tileset;
        /// <summary>
        /// Holds the tile layers and the collision rectangles that the player update and the boss
        /// receive.
        /// </summary>
        public Mapa mapa;
        public TipoCenario tipoCenario;
        /// <summary>
        /// Background layers whose meaning depends on tipoCenario: two for Floresta and Castelo,
        /// three for Chefao, none for any other type; DrawFundo reads indexes up to 1 or 2 to
        /// match.
        /// </summary>
        public List<Sprite> fundos;

        public List<BaseInimigo> inimigos;
        public List<BaseObjeto> objetos;
        /// <summary>
        /// Shots are updated and drawn every frame and dropped once their Remover flag is set.
        /// </summary>
        public List<Tiro> tiros;
        /// <summary>
        /// Contact with any of these rectangles sets the player's energy to zero.
        /// </summary>
        public List<Rectangle> mortes;
        public List<TileAnimadoAgua> tilesAnimados;
        /// <summary>
        /// Exit zone; touching it starts the fade-out that leads to proximoLevel.
        /// </summary>
        public Rectangle corpoProximoLevel;

        /// <summary>
        /// levelAtual is reloaded after game over; proximoLevel is loaded when the exit is reached.
        /// </summary>
        Level levelAtual;
        Level proximoLevel;
        /// <summary>
        /// Camera dead zone, 100 by 74: its X is recentered on the player every frame, its Y moves
        /// only when the player leaves its top or bottom, and the camera looks at its center.
        /// </summary>
        private Rectangle bordasDeslocaCamera;
        /// <summary>
        /// Level-local fade; it is updated and drawn only while FadeAtivo is true.
        /// </summary>
        public GerenciadorDeAnimacao fadeA;
        public bool FadeAtivo = false;
        private GerenciadorDeAnimacao gameOver;

        /// <summary>
        /// Fixed camera target used instead of the dead zone in the boss arena.
        /// </summary>
        private Point centro = new Point(96, 88);
        Map map;
        /// <summary>
        /// With mostra, blinks the Start prompt on the game-over screen every half second.
        /// </summary>
        private float ultimoPisca = 0f;
        private bool mostra = true;
        private bool iniciou = false;
        /// <summary>
        /// Total game seconds at the first Update; death zones are ignored during the first second
        /// after it.
        /// </summary>
        private float inicio = 0;
        /// <summary>
        /// Makes a death zone fire only once per level.
        /// </summary>
        private bool jafoi = false;
        private Vector2 pRef;
        private Vector2 pTempJogador;
        /// <summary>
        /// Once set it is never cleared, so every later Update runs UpdateFim instead of the normal
        /// player update.
        /// </summary>
        private bool trocarDeLevel;
        /// <summary>
        /// Offset returned by the camera's OlharPara; a nonzero value drives the parallax scroll.
        /// </summary>
        private Vector2 diferenca;
        /// <summary>
        /// Compared with the position after MoverPara to detect that the camera has stopped on the
        /// dead player.
        /// </summary>
        private Vector2 posicaoCameraAnterior;
        /// <summary>
        /// Moment the camera reached the dead player; the game-over animation starts one second
        /// later.
        /// </summary>
        private float TempoGameOver;
        private Vector2 pTempH;

        /// <summary>
        /// HUD layout: hearts start at (4,4) and step 12 pixels, energy bars start at (99,7) and
        /// step 6, so three hearts land at x 4, 16 and 28.
        /// </summary>
        private Vector2 inicio_coracao = new Vector2(4, 4);
        private int distancia_coracoes = 12;
        private Vector2 inicio_energia = new Vector2(99, 7);
        private int distancia_energia = 6;
        /// <summary>
        /// Scratch position for drawing the wrapped copies of a background.
        /// </summary>
        private Vector2 pTemp = Vector2.Zero;

        #endregion

        #region [ Getters e Setters ]

        public MainGame game { get { return _game; } }
        public ContentManager Content { get { return _content; } }
        public Camera camera { get { return _camera; } }
        public LevelCena gameCena { get { return _gamecena; } }
        public Jogador Jogador { get { return _jogador; } }
        
        #endregion

        #region [ Construtores ]

        /// <summary>
        /// Order matters: the map must load before objects, since Donzie receives mapa, and the
        /// player must exist before the dead zone, which is built from its position.
        /// </summary>
        public BaseLevel(MainGame game, LevelCena cena, TipoCenario tipoCenario, string level, Level levelAtual, Level proximoLevel)
        {
            _game = game;
            
            this.levelAtual = levelAtual;
            this.proximoLevel = proximoLevel;

            _gamecena = cena;
            this.tipoCenario = tipoCenario;

            _content = game.Content;
            // The camera comes from the game's services, so one must be registered before any
            // level is created; Reset clears its state from the previous level.
            _camera = (Camera)game.Services.GetService(typeof(Camera));

            _camera.Reset();
            
            InicializarMapa(level);
            InicializarObjetos();
            InicializarFundo();

            // Centers the dead zone on the player: a player at (200,300) gives the rectangle
            // (150,263,100,74), whose center is (200,300).
            bordasDeslocaCamera = new Rectangle(
                (int)_jogador.Posicao.X - 50,
                (int)_jogador.Posicao.Y - 37,
                100,
                74);

            _game.AtivarFadeIn();
            // The local fade starts on fade_in but stays inactive, because FadeAtivo is false
            // until AtivarFadeIn or AtivarFadeOut is called.
            fadeA = new GerenciadorDeAnimacao(MainGame.fadeCam);
            Animacao a = new Animacao(Texturas.t_cenario, 
                Texturas.fade_in, 12, 4, 160, 144);
            a.IsLoop = false;
            fadeA.AddAnimacao(a, "fade_in");

            Animacao b = new Animacao(Texturas.t_cenario,
                Texturas.fade_out, 12, 4, 160, 144);
            b.IsLoop = false;
            fadeA.AddAnimacao(b, "fade_out");

            fadeA.animacaoAtual = "fade_in";

            // Every scenery but the boss plays the forest music; the boss arena stops the forest
            // music if it is playing and starts the boss music.
            if (tipoCenario != TipoCenario.Chefao)
            {
                Sons.musica_floresta.Play();
            }
            else if (tipoCenario == TipoCenario.Chefao)
            {
                if (Sons.musica_floresta.State == SoundState.Playing)
                {
                    Sons.musica_floresta.Stop();
                }
                Sons.musica_chefao.Play();
            }

            gameOver = new GerenciadorDeAnimacao(MainGame.fadeCam);
            Animacao go = new Animacao(
                Texturas.t_menu,
                Texturas.gameover,
                11,
                11,
                160,
                144);
            // Not looping, so Finalizada becomes true at the end, and that gates the Start prompt
            // and the restart.
            go.IsLoop = false;
            gameOver.AddAnimacao(go, "over");
            gameOver.animacaoAtual = "over";
        }
        /// <summary>
        /// Loads the .tmx file from the content root and collects each layer's tile array in the
        /// order the layers dictionary yields them. Rectangles come from every object group whose
        /// name contains "Colisoes".
        /// </summary>
        public void InicializarMapa(string level)
        {
            map = Map.Load(Path.Combine(Content.RootDirectory, level));
            _tileset = Content.Load<Texture2D>("Texturas/Tiles/tileset");

            List<int[]> layer = new List<int[]>();

            foreach (Layer l in map.Layers.Values)
            {
                layer.Add(l.Tiles);
            }

            List<Rectangle> corpos = new List<Rectangle>();

            foreach (ObjectGroup og in map.ObjectGroups.Values)
            {
                if (og.Name.Contains("Colisoes"))
                {
                    foreach (Squared.Tiled.Object o in og.Objects.Values)
                    {
                        corpos.Add(new Rectangle(o.X, o.Y, o.Width, o.Height));
                    }
                }
            }

            // Adds two 16-pixel walls just outside the left and right map edges, over the full
            // height; a 40 by 9 map gets walls at x -16 and x 640, each 16 by 144. These walls
            // assume 16-pixel tiles, while the camera size below uses the map's own tile size.
            corpos.Add(new Rectangle(-16, 0, 16, map.Height * 16));
            corpos.Add(new Rectangle(map.Width * 16, 0, 16, map.Height * 16));

            mapa = new Mapa(camera, _tileset, layer, map.Height, map.Width, map.TileHeight);
            mapa.corposColisao = corpos;
            camera.DimensaoLevel = new Vector2(map.Width * map.TileWidth,
                map.Height * map.TileHeight);
        }
        /// <summary>
        /// Marks both fade animations for reset and hides the fade; Update calls this once fade_in
        /// has finished.
        /// </summary>
        public void FadeReset()
        {
            fadeA.animacoes["fade_out"].Reset = true;
            fadeA.animacoes["fade_in"].Reset = true;

            FadeAtivo = false;
        }
        public void AtivarFadeIn()
        {
            FadeAtivo = true;
            fadeA.animacaoAtual = "fade_in";
        }
        /// <summary>
        /// Update calls this on every frame the player touches the exit. FadeOutFinalizado then
        /// gates both the level switch and the death screen.
        /// </summary>
        public void AtivarFadeOut()
        {
            FadeAtivo = true;
            fadeA.animacaoAtual = "fade_out";
        }
        public bool FadeOutFinalizado { get { return fadeA.animacoes["fade_out"].Finalizada; } }
        public bool FadeInFinalizado { get { return fadeA.animacoes["fade_in"].Finalizada; } }
        /// <summary>
        /// Object groups are matched by substring, and each group is tested against every keyword,
        /// so a group whose name holds two keywords feeds both lists.
        /// </summary>
        private void InicializarObjetos()
        {
            inimigos = new List<BaseInimigo>();
            objetos = new List<BaseObjeto>();
            tiros = new List<Tiro>();
            mortes = new List<Rectangle>();
            tilesAnimados = new List<TileAnimadoAgua>();

            foreach (ObjectGroup og in map.ObjectGroups.Values)
            {
                // The map must contain such a group, because the constructor reads the player
                // position right after this. Within the group each object replaces the player, so
                // the last one wins; the break stops at the first matching group. The player
                // spawns 27 pixels above the object's Y, while every other entity is shifted by
                // 16.
                if (og.Name.Contains("Jogador"))
                {
                    foreach (Squared.Tiled.Object o in og.Objects.Values)
                    {
                        _jogador = new Jogador(
                            this,
                            _camera, 
                            new Vector2(o.X, o.Y - 27));
                        pRef = new Vector2(o.X, o.Y - 27);
                    }
                    break;
                }
            }

            // Runs after the player loop because each enemy is handed _jogador.
            foreach (ObjectGroup og in map.ObjectGroups.Values)
            {
                if (og.Name.Contains("Esqueletos"))
                {
                    foreach (Squared.Tiled.Object o in og.Objects.Values)
                    {
                        inimigos.Add(new Esqueleto(
                            this,
                            _camera, 
                            _jogador, 
                            new Vector2(o.X, o.Y - 16)));
                    }
                }

                if (og.Name.Contains("Arqueiros"))
                {
                    foreach (Squared.Tiled.Object o in og.Objects.Values)
                    {
                        inimigos.Add(new EsqueletoArqueiro(
                            this,
                            _camera,
                            _jogador,
                            new Vector2(o.X, o.Y - 16)));
                    }
                }

                if (og.Name.Contains("Voadores"))
                {
                    foreach (Squared.Tiled.Object o in og.Objects.Values)
                    {
                        inimigos.Add(new Voador(
                            this,
                            _camera,
                            _jogador,
                            new Vector2(o.X, o.Y - 16)));
                    }
                }

                if (og.Name.Contains("Chefao"))
                {
                    foreach (Squared.Tiled.Object o in og.Objects.Values)
                    {
                        inimigos.Add(new Donzie(
                            this,
                            _camera,
                            _jogador,
                            new Vector2(o.X, o.Y - 16),
                            mapa));
                    }
                }

                if (og.Name.Contains("Espinhos"))
                {
                    foreach (Squared.Tiled.Object o in og.Objects.Values)
                    {
                        objetos.Add(new Espinhos(_camera, new Vector2(o.X, o.Y - 16)));
                    }
                }

                if (og.Name.Contains("Vasos"))
                {
                    foreach (Squared.Tiled.Object o in og.Objects.Values)
                    {
                        objetos.Add(new Vaso(this, _camera, new Vector2(o.X, o.Y - 16)));
                    }
                }

                if (og.Name.Contains("Morte"))
                {
                    foreach (Squared.Tiled.Object o in og.Objects.Values)
                    {
                        mortes.Add(new Rectangle(o.X, o.Y - 16, o.Width, o.Height));
                    }
                }

                // Only one exit is kept: with several objects, the last one wins.
                if (og.Name.Contains("Proximo"))
                {
                    foreach (Squared.Tiled.Object o in og.Objects.Values)
                    {
                        corpoProximoLevel = new Rectangle(o.X, o.Y - 16, o.Width, o.Height);
                    }
                }

                if (og.Name.Contains("Agua"))
                {
                    foreach (Squared.Tiled.Object o in og.Objects.Values)
                    {
                        tilesAnimados.Add(new TileAnimadoAgua(
                            new Vector2(o.X, o.Y - 16),
                            TipoTileAnimado.Agua, camera));
                    }
                }
            }
        }
        /// <summary>
        /// Each list is ordered front to back: DrawFundo draws the higher indexes first, and
        /// UpdateFundo moves index 0 the most.
        /// </summary>
        private void InicializarFundo()
        {
            fundos = new List<Sprite>();

            if (tipoCenario == TipoCenario.Floresta)
            {
                fundos.Add(new Sprite(
                    Texturas.fundo_floresta_1, 
                    new Vector2(0, 0), camera));
                fundos.Add(new Sprite(
                    Texturas.fundo_floresta_2, 
                    new Vector2(0, 0), camera));
            }
            else if(tipoCenario == TipoCenario.Chefao)
            {
                // Boss backgrounds start 16 pixels up and to the left.
                fundos.Add(new Sprite(
                    Texturas.fundo_chefe_1,
                    new Vector2(-16, -16), camera));
                fundos.Add(new Sprite(
                    Texturas.fundo_chefe_2,
                    new Vector2(-16, -16), camera));
                fundos.Add(new Sprite(
                    Texturas.fundo_chefe_3,
                    new Vector2(-16, -16), camera));
            }
            else if (tipoCenario == TipoCenario.Castelo)
            {
                fundos.Add(new Sprite(
                    Texturas.fundo_castelo_1,
                    new Vector2(0, 0), camera));
                fundos.Add(new Sprite(
                    Texturas.fundo_castelo_2,
                    new Vector2(0, 0), camera));
            }
        }
        /// <summary>
        /// Used after the exit is touched: the player is updated with false instead of true and
        /// then pushed right at 80 pixels per second, about 1.33 pixels per frame at 60 fps. The
        /// level switches only once the fade-out has finished.
        /// </summary>
        private void UpdateFim(GameTime gameTime)
        {
            _jogador.Update(gameTime, mapa, false);

            pTempJogador = _jogador.Posicao;
            pTempJogador.X += 80 * (float)gameTime.ElapsedGameTime.TotalSeconds;
            _jogador.Posicao = pTempJogador;

            if (FadeOutFinalizado && trocarDeLevel)
            {
                _gamecena.TrocarLevel(proximoLevel);
            }
        }
        public void Update(GameTime gameTime)
        {
            // Zero serves as "not yet set"; if the first frame reports zero seconds, the capture
            // simply repeats on the next frame.
            if (inicio == 0)
            {
                inicio = (float)gameTime.TotalGameTime.TotalSeconds;
            }

            // Game-over flow: the player must be dying with no energy, the fade-out must be done,
            // the camera must have reached the player, and one more second must pass. Only then
            // does the animation run, the prompt blink every 0.5 s, and Start (after the animation
            // ends) restore energy and reload levelAtual.
            if (_jogador.Morrendo && ConstantesJogador.Energia <= 0 && FadeOutFinalizado)
            {
                if (_jogador.ChegouNoFim)
                {
                    if (TempoGameOver + 1 < gameTime.TotalGameTime.TotalSeconds)
                    {
                        gameOver.Update(gameTime);
                        if (gameTime.TotalGameTime.TotalSeconds > ultimoPisca + 0.5)
                        {
                            ultimoPisca = (float)gameTime.TotalGameTime.TotalSeconds;
                            mostra = !mostra;
                        }
                        if (Controle.Start && gameOver.AnimacaoAtual.Finalizada)
                        {
                            ConstantesJogador.ResetEnergia();
                            _gamecena.TrocarLevel(levelAtual);
                            Sons.menu_enter.Play();
                        }
                    }
                }
            }

            // Ignored during the first second and fired only once; it zeroes the energy instead of
            // removing one point.
            for (int i = 0; i < mortes.Count; i++)
            {
                if (_jogador.Corpo.Intersects(mortes[i]) 
                    && gameTime.TotalGameTime.TotalSeconds > inicio + 1
                    && !jafoi)
                {
                    jafoi = true;
                    ConstantesJogador.Energia = 0;
                    Sons.kelda_dano.Play();
                }
            }

            // Checked every frame, so the fade-out is reactivated for as long as the player
            // overlaps the exit.
            if (_jogador.Corpo.Intersects(corpoProximoLevel))
            {
                AtivarFadeOut();
                trocarDeLevel = true;
            }

            if (trocarDeLevel)
            {
                UpdateFim(gameTime);
            }
            else
            {
                _jogador.Update(gameTime, mapa, true);
            }

            UpdateCamera(gameTime);

            for(int i = 0; i < inimigos.Count; i++)
            {
                inimigos[i].Update(gameTime);
            }
            // Effects flagged Destruir are removed in place; the j-- keeps the loop from skipping
            // the element that shifts into the freed index, so removing index 2 moves index 3 into
            // 2.
            for(int i = 0; i < inimigos.Count; i++)
            {
                for (int j = 0; j < inimigos[i].efeitos.Count; j++)
                {
                    inimigos[i].efeitos[j].Update(gameTime);

                    if (inimigos[i].efeitos[j].Destruir)
                    {
                        inimigos[i].efeitos.Remove(inimigos[i].efeitos[j]);
                        j--;
                    }
                }
            }
            for (int i = 0; i < objetos.Count; i++)
            {
                objetos[i].Update(gameTime);

                // Damage zones cost one energy point, then the player's recuperacao flag blocks
                // further hits. The recovery start time is recorded and the damage animation
                // restarts from frame 0.
                if (objetos[i].tipo == TipoObjeto.ZonaDeDano)
                {
                    if (_jogador.Corpo.Intersects(objetos[i].Corpo) && !_jogador.recuperacao)
                    {
                        ConstantesJogador.RemoverEnergia();
                        _jogador.recuperacao = true;
                        _jogador.inicioRecuperacao = (float)gameTime.TotalGameTime.TotalSeconds;
                        _jogador.Animacoes.animacoes["dano"].Reset = true;
                        _jogador.Animacoes.animacoes["dano"].FrameAtual = 0;
                    }
                }
            }

            for (int i = 0; i < tiros.Count; i++)
            {
                tiros[i].Update(gameTime);
            }

            // The removal passes run after all updates, so anything flagged during this frame is
            // gone before Draw; each i-- compensates for the shift after Remove.
            for (int i = 0; i < inimigos.Count; i++)
            {
                if (inimigos[i].Morreu)
                {
                    inimigos.Remove(inimigos[i]);
                    i--;
                }
            }
            for (int i = 0; i < objetos.Count; i++)
            {
                if (objetos[i].Remover)
                {
                    objetos.Remove(objetos[i]);
                    i--;
                }
            }
            for (int i = 0; i < tiros.Count; i++)
            {
                if (tiros[i].Remover)
                {
                    tiros.Remove(tiros[i]);
                    i--;
                }
            }
            for (int i = 0; i < tilesAnimados.Count; i++)
            {
                tilesAnimados[i].Update(gameTime);
            }

            // Only fade_in is reset when it ends. A finished fade_out stays finished, and Update
            // and Draw rely on that.
            if (FadeAtivo)
            {
                fadeA.Update(gameTime);
                if (fadeA.animacaoAtual.Equals("fade_in") 
                    && fadeA.animacoes["fade_in"].Finalizada)
                {
                    FadeReset();
                }
            }
        }
        /// <summary>
        /// Dead zone example: a box at Y 263 has its bottom at 337, so a player whose Corpo.Bottom
        /// is 345 moves it to Y 271.
        /// </summary>
        private void UpdateCamera(GameTime gameTime)
        {
            bordasDeslocaCamera.X = _jogador.Corpo.Center.X - bordasDeslocaCamera.Width / 2;
            if(_jogador.Corpo.Y < bordasDeslocaCamera.Y)
            {
                bordasDeslocaCamera.Y -= (bordasDeslocaCamera.Y - _jogador.Corpo.Y);
            }
            else if(_jogador.Corpo.Bottom > bordasDeslocaCamera.Bottom)
            {
                bordasDeslocaCamera.Y += (_jogador.Corpo.Bottom - bordasDeslocaCamera.Bottom);
            }

            // While dead, the camera glides to the player. When a frame leaves its position
            // unchanged, the arrival is recorded once, with its time and the death sound, guarded
            // by ChegouNoFim.
            if (_jogador.Morrendo && FadeOutFinalizado)
            {
                posicaoCameraAnterior = _camera.Posicao;
                _camera.MoverPara(_jogador.Corpo.Center, 
                    (float)gameTime.ElapsedGameTime.TotalSeconds,
                    2);

                if (posicaoCameraAnterior == _camera.Posicao && !_jogador.ChegouNoFim)
                {
                    _jogador.ChegouNoFim = true;
                    TempoGameOver = (float)gameTime.TotalGameTime.TotalSeconds;
                    Sons.kelda_morte.Play();
                    return;
                }
            }
            else
            {
                // The boss arena keeps the camera on a fixed point; other levels follow the dead
                // zone.
                if (tipoCenario == TipoCenario.Chefao)
                {
                    diferenca = _camera.OlharPara(centro, false);
                }
                else
                {
                    diferenca = _camera.OlharPara(bordasDeslocaCamera.Center, false);
                }

                // Parallax runs only outside the boss arena and only when the camera actually
                // moved.
                if (diferenca != Vector2.Zero && tipoCenario != TipoCenario.Chefao)
                {
                    UpdateFundo(gameTime, diferenca);
                }
                else
                {
                    // In the boss arena the middle layer drifts left at 3 pixels per second. It
                    // jumps back to 0 after one full width, and DrawFundo's copy to its right
                    // hides the jump.
                    if (tipoCenario == TipoCenario.Chefao)
                    {
                        fundos[1].Posicao = new Vector2(
                            fundos[1].Posicao.X - 3 * (float)gameTime.ElapsedGameTime.TotalSeconds,
                            fundos[1].Posicao.Y);

                        if (fundos[1].Posicao.X <= -fundos[1].TexturaRegiao.Bounds.Width)
                        {
                            fundos[1].Posicao = new Vector2(0, fundos[1].Posicao.Y);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Moves the layers opposite to the camera, scaled by 4 times the frame time, and halves X
        /// for each deeper layer. Y is never halved. With diferenca (10,-2) and dt 0.016, fundos[0]
        /// moves (-0.64, 0.128) and fundos[1] moves (-0.32, 0.128). The Vector2 is a copy, so the
        /// caller's diferenca is unchanged.
        /// </summary>
        public void UpdateFundo(GameTime gameTime, Vector2 deslocamento)
        {
            deslocamento.X *= -1;
            deslocamento.Y *= -1;
            deslocamento.X *= 4 * (float)gameTime.ElapsedGameTime.TotalSeconds;
            deslocamento.Y *= 4 * (float)gameTime.ElapsedGameTime.TotalSeconds;
            for (int i = 0; i < fundos.Count; i++)
            {
                fundos[i].Posicao += deslocamento;
                deslocamento.X /= 2;

                // Once a layer reaches one texture width in either direction it snaps back to 0.
                // DrawFundo draws copies one width to each side, so the snap does not show.
                if (fundos[i].Posicao.X >= fundos[i].TexturaRegiao.Bounds.Width)
                {
                    fundos[i].Posicao = new Vector2(0, fundos[i].Posicao.Y);
                }
                if (fundos[i].Posicao.X <= -fundos[i].TexturaRegiao.Bounds.Width)
                {
                    fundos[i].Posicao = new Vector2(0, fundos[i].Posicao.Y);
                }
            }
        }
        /// <summary>
        /// Values below 7 give Energia and values from 7 through 10 give Coracao: 6.5 drops energy,
        /// 8 drops a heart.
        /// </summary>
        public void GerarItemVaso(Vector2 Posicao)
        {
            float random = Randomico.Entre(1, 10);

            if (random < 7)
            {
                objetos.Add(new Energia(this, camera, Posicao));
            }
            else if (random >= 7 && random <= 10)
            {
                objetos.Add(new Coracao(this, camera, Posicao));
            }
        }
        /// <summary>
        /// Same thresholds over 1 to 20: below 7 gives Energia, 7 through 8 gives Coracao, and
        /// anything above 8 drops nothing.
        /// </summary>
        public void GerarItemInimigo(Vector2 Posicao)
        {
            float random = Randomico.Entre(1, 20);

            if (random < 7)
            {
                objetos.Add(new Energia(this, camera, Posicao));
            }
            else if (random >= 7 && random <= 8)
            {
                objetos.Add(new Coracao(this, camera, Posicao));
            }
        }

        public void Draw(GameTime gameTime)
        {
            // Once dead and faded out, only the game-over screen and the player are drawn.
            if (_jogador.Morrendo && FadeOutFinalizado)
            {
                DrawGameOver(gameTime);
                return;
            }

            DrawFundo();

            camera.RenderBegin(null, SamplerState.PointClamp);

            // Draw order sets layering: ground enemies, the player, objects and shots go under the
            // tile map, while water tiles, Voador enemies and enemy effects go over it.
            for (int i = 0; i < inimigos.Count; i++)
            {
                if (!inimigos[i].GetType().Equals(typeof(Voador)))
                {
                    inimigos[i].Draw(gameTime);
                }
            }
            _jogador.Draw(gameTime);
            for(int i=0; i < objetos.Count; i++)
            {
                objetos[i].Draw(gameTime);
            }
            for (int i = 0; i < tiros.Count; i++)
            {
                tiros[i].Draw(gameTime);
            }
            mapa.Draw();
            for (int i = 0; i < tilesAnimados.Count; i++)
            {
                tilesAnimados[i].Draw();
            }
            for (int i = 0; i < inimigos.Count; i++)
            {
                if (inimigos[i].GetType().Equals(typeof(Voador)))
                {
                    inimigos[i].Draw(gameTime);
                }
            }
            for (int i = 0; i < inimigos.Count; i++)
            {
                for(int j = 0; j < inimigos[i].efeitos.Count; j++)
                {
                    inimigos[i].efeitos[j].Draw(gameTime);
                }
            }

            camera.RenderEnd();

            // The HUD is drawn after the world pass and before the fade, so the fade also covers
            // it.
            DrawHud(gameTime);

            if (FadeAtivo)
            {
                MainGame.fadeCam.RenderBegin(null, SamplerState.PointClamp);
                fadeA.Draw(Vector2.Zero,
                    SpriteEffects.None);
                MainGame.fadeCam.RenderEnd();

                // While fading with no energy left, the player is drawn again on top of the fade,
                // so the death stays visible.
                if (ConstantesJogador.Energia <= 0)
                {
                    camera.RenderBegin(null, SamplerState.PointClamp);
                    _jogador.Draw(gameTime);
                    camera.RenderEnd();
                }
            }
        }
        /// <summary>
        /// Draws the HUD frame, one heart per energy point and one bar per Poder point: energy 3
        /// puts hearts at x 4, 16 and 28, and Poder 2 puts bars at x 99 and 105.
        /// </summary>
        public void DrawHud(GameTime gameTime)
        {
            camera.Render.Begin(SpriteSortMode.Deferred, null, SamplerState.PointClamp, null, null, null);
            camera.RenderDraw(
                Texturas.t_menu,
                Texturas.hud,
                Vector2.Zero, 0, Vector2.Zero, true);
            pTempH = inicio_coracao;
            for(int i = 0; i < ConstantesJogador.Energia; i++)
            {
                camera.RenderDraw(
                    Texturas.t_menu,
                    Texturas.hud_coracao,
                    pTempH, 0, Vector2.Zero, true);
                pTempH.X += distancia_coracoes;
            }
            pTempH = inicio_energia;
            for (int i = 0; i < ConstantesJogador.Poder; i++)
            {
                camera.RenderDraw(
                    Texturas.t_menu,
                    Texturas.hud_energia,
                    pTempH, 0, Vector2.Zero, true);
                pTempH.X += distancia_energia;
            }
            camera.RenderEnd();
        }
        public void DrawGameOver(GameTime gameTime)
        {
            camera.Render.Begin(SpriteSortMode.Deferred, null, SamplerState.PointClamp, null, null, null);

            // Until one second after the camera reaches the player, a dark overlay is shown
            // instead of the game-over animation.
            if (_jogador.ChegouNoFim
                && TempoGameOver + 1 < gameTime.TotalGameTime.TotalSeconds)
            {
                gameOver.Draw(Vector2.Zero, SpriteEffects.None);
            }
            else
            {
                MainGame.fadeCam.RenderDraw(
                    Texturas.t_menu,
                    Texturas.escuro,
                    Vector2.Zero,
                    0,
                    Vector2.Zero);
            }
            // The Start prompt shows only after the animation ends and blinks with mostra, drawn
            // 30 pixels above the origin.
            if (gameOver.AnimacaoAtual.Finalizada && mostra)
            {
                MainGame.fadeCam.RenderDraw(
                    Texturas.t_menu,
                    Texturas.start,
                    new Vector2(0, -30),
                    0,
                    Vector2.Zero,
                    false);
            }

            camera.RenderEnd();

            // The player is drawn last through the world camera, so it sits over the game-over
            // screen.
            camera.RenderBegin(null, SamplerState.PointClamp);
            _jogador.Draw(gameTime);
            camera.RenderEnd();
        }
        private void DrawFundo()
        {
            camera.Render.Begin(SpriteSortMode.Deferred, null, SamplerState.PointClamp, null, null);
            // Outside the boss arena, each layer is drawn at its position and one width to each
            // side, back layer first. This keeps the view covered as the layer wraps within one
            // width in either direction.
            if (tipoCenario != TipoCenario.Chefao)
            {
                camera.RenderDraw(
                    Texturas.t_cenario,
                    fundos[1].TexturaRegiao,
                    fundos[1].Posicao,
                    0, Vector2.Zero, true);
                pTemp = fundos[1].Posicao;
                pTemp.X += fundos[1].TexturaRegiao.Bounds.Width;
                camera.RenderDraw(
                    Texturas.t_cenario,
                    fundos[1].TexturaRegiao,
                    pTemp,
                    0, Vector2.Zero, true);
                pTemp = fundos[1].Posicao;
                pTemp.X -= fundos[1].TexturaRegiao.Bounds.Width;
                camera.RenderDraw(
                    Texturas.t_cenario,
                    fundos[1].TexturaRegiao,
                    pTemp,
                    0, Vector2.Zero, true);
                camera.RenderDraw(
                    Texturas.t_cenario,
                    fundos[0].TexturaRegiao,
                    fundos[0].Posicao,
                    0, Vector2.Zero, true);
                pTemp = fundos[0].Posicao;
                pTemp.X += fundos[0].TexturaRegiao.Bounds.Width;
                camera.RenderDraw(
                    Texturas.t_cenario,
                    fundos[0].TexturaRegiao,
                    pTemp,
                    0, Vector2.Zero, true);
                pTemp = fundos[0].Posicao;
                pTemp.X -= fundos[0].TexturaRegiao.Bounds.Width;
                camera.RenderDraw(
                    Texturas.t_cenario,
                    fundos[0].TexturaRegiao,
                    pTemp,
                    0, Vector2.Zero, true);
            }
            else
            {
                camera.RenderDraw(
                    Texturas.t_cenario,
                    fundos[2].TexturaRegiao,
                    fundos[2].Posicao,
                    0, Vector2.Zero, true);
                camera.RenderDraw(
                    Texturas.t_cenario,
                    fundos[1].TexturaRegiao,
                    fundos[1].Posicao,
                    0, Vector2.Zero, true);
                pTemp = fundos[1].Posicao;
                pTemp.X += fundos[1].TexturaRegiao.Bounds.Width;
                camera.RenderDraw(
                    Texturas.t_cenario,
                    fundos[1].TexturaRegiao,
                    pTemp,
                    0, Vector2.Zero, true);
                camera.RenderDraw(
                    Texturas.t_cenario,
                    fundos[0].TexturaRegiao,
                    fundos[0].Posicao,
                    0, Vector2.Zero, true);
            }

            camera.RenderEnd();
        }
        #endregion
    }
}
