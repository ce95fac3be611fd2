/*
 * Keeps the game's music and sound effects as static SoundEffectInstance fields, so any code can
 * play them by name once InicializarSons has loaded them from a ContentManager. Each field is a
 * single shared instance, so every caller that plays the same field drives the same playback.
 * TocarSomCenario wraps Play with a check on the player's energy, letting scenario sounds go quiet
 * once that energy is no longer positive.
 */
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Audio;

namespace GBJam3.Util
{
    public class Sons
    {
        /// <summary>
        /// The music fields that InicializarSons sets are marked IsLooped, so they repeat until
        /// stopped. The effect fields play once per Play call.
        /// </summary>
        public static SoundEffectInstance musica_floresta;
        public static SoundEffectInstance musica_castelo;
        public static SoundEffectInstance musica_chefao;
        public static SoundEffectInstance kelda_pulo;
        public static SoundEffectInstance kelda_porrada;
        public static SoundEffectInstance kelda_carga;
        public static SoundEffectInstance kelda_carregado;
        public static SoundEffectInstance kelda_tiro;
        public static SoundEffectInstance kelda_dano;
        public static SoundEffectInstance kelda_morte;
        public static SoundEffectInstance kelda_coleta;
        public static SoundEffectInstance kelda_tiro_impacto;
        public static SoundEffectInstance vaso_quebra;
        public static SoundEffectInstance esqueleto_morte;
        public static SoundEffectInstance esqueleto_ataque;
        public static SoundEffectInstance arqueiro_morte;
        public static SoundEffectInstance arqueiro_ataque;
        public static SoundEffectInstance banshee_assombra1;
        public static SoundEffectInstance banshee_assombra2;
        public static SoundEffectInstance banshee_assombra3;
        public static SoundEffectInstance banshee_morte;
        public static SoundEffectInstance donzie_dash;
        public static SoundEffectInstance donzie_impacto;
        public static SoundEffectInstance donzie_pulo;
        public static SoundEffectInstance donzie_terremoto;
        public static SoundEffectInstance donzie_fogo;
        public static SoundEffectInstance donzie_fogo2;
        public static SoundEffectInstance menu_select;
        public static SoundEffectInstance menu_enter;


        /// <summary>
        /// Must run before any field it sets is played; a field not yet assigned here is still
        /// null. ContentManager.Load caches assets by name, so loading the same asset twice returns
        /// the same SoundEffect. CreateInstance gives each field its own playable instance of it.
        /// </summary>
        public static void InicializarSons(ContentManager Content)
        {
            musica_floresta = Content.Load<SoundEffect>("Audio/Musicas/forest").CreateInstance();
            musica_floresta.IsLooped = true;
            // Volume ranges from 0 to 1. Both music tracks play at 0.8, while instances left
            // unchanged play at the default of 1.
            musica_floresta.Volume = 0.8f;

            musica_chefao = Content.Load<SoundEffect>("Audio/Musicas/boss").CreateInstance();
            musica_chefao.IsLooped = true;
            musica_chefao.Volume = 0.8f;

            kelda_pulo = Content.Load<SoundEffect>("Audio/Sonoplastia/kelda_pulo").CreateInstance();
            kelda_porrada = Content.Load<SoundEffect>("Audio/Sonoplastia/kelda_melee_pwr").CreateInstance();
            kelda_carga = Content.Load<SoundEffect>("Audio/Sonoplastia/kelda_carga").CreateInstance();
            // The charge and charged cues are lowered to 0.6 so they sit under the other player
            // sounds.
            kelda_carga.Volume = 0.6f;
            kelda_carregado = Content.Load<SoundEffect>("Audio/Sonoplastia/kelda_carregado").CreateInstance();
            kelda_carregado.Volume = 0.6f;
            kelda_tiro = Content.Load<SoundEffect>("Audio/Sonoplastia/kelda_ranged_pwr").CreateInstance();
            kelda_dano = Content.Load<SoundEffect>("Audio/Sonoplastia/kelda_damage").CreateInstance();
            kelda_morte = Content.Load<SoundEffect>("Audio/Sonoplastia/kelda_death").CreateInstance();
            kelda_coleta = Content.Load<SoundEffect>("Audio/Sonoplastia/kelda_collect").CreateInstance();
            // The collect sound is the quietest set here, at 0.35.
            kelda_coleta.Volume = 0.35f;
            kelda_tiro_impacto = Content.Load<SoundEffect>("Audio/Sonoplastia/som_dano_energia").CreateInstance();

            esqueleto_morte = Content.Load<SoundEffect>("Audio/Sonoplastia/morte_skeleto").CreateInstance();
            esqueleto_ataque = Content.Load<SoundEffect>("Audio/Sonoplastia/skeleton_sword").CreateInstance();
            arqueiro_morte = Content.Load<SoundEffect>("Audio/Sonoplastia/morte_skeleto_arco").CreateInstance();
            arqueiro_ataque = Content.Load<SoundEffect>("Audio/Sonoplastia/skeleton_arrow").CreateInstance();

            banshee_assombra1 = Content.Load<SoundEffect>("Audio/Sonoplastia/banshee_haunt1").CreateInstance();
            banshee_assombra2 = Content.Load<SoundEffect>("Audio/Sonoplastia/banshee_haunt2").CreateInstance();
            banshee_assombra3 = Content.Load<SoundEffect>("Audio/Sonoplastia/banshee_haunt3").CreateInstance();
            banshee_morte = Content.Load<SoundEffect>("Audio/Sonoplastia/banshee_morte").CreateInstance();

            donzie_dash = Content.Load<SoundEffect>("Audio/Sonoplastia/donzie_dash").CreateInstance();
            donzie_impacto = Content.Load<SoundEffect>("Audio/Sonoplastia/donzie_impacto").CreateInstance();
            donzie_pulo = Content.Load<SoundEffect>("Audio/Sonoplastia/donzie_pulo").CreateInstance();
            donzie_terremoto = Content.Load<SoundEffect>("Audio/Sonoplastia/donzie_terremoto").CreateInstance();
            donzie_fogo = Content.Load<SoundEffect>("Audio/Sonoplastia/fogo_donzie").CreateInstance();
            donzie_fogo2 = Content.Load<SoundEffect>("Audio/Sonoplastia/fogo_donzie2").CreateInstance();
            vaso_quebra = Content.Load<SoundEffect>("Audio/Sonoplastia/vaso_quebra").CreateInstance();

            menu_select = Content.Load<SoundEffect>("Audio/Sonoplastia/menu_select").CreateInstance();
            menu_enter = Content.Load<SoundEffect>("Audio/Sonoplastia/menu_enter").CreateInstance();
        }

        /// <summary>
        /// Plays the sound only while ConstantesJogador.Energia is above 0. With energy 0 or below
        /// the call does nothing, so the skeleton's attack and death sounds stop once the player's
        /// energy is gone.
        /// </summary>
        public static void TocarSomCenario(SoundEffectInstance som)
        {
            if (ConstantesJogador.Energia > 0)
            {
                som.Play();
            }
        }

    }
}
