/*
 * Maps each audio id to the resource path of its clip, so the rest of the game can play a sound by
 * id alone. The one method makes one registration call per id, split across three folders:
 * "sound_effect/" for short interface and scene effects, "bgm/" for looping background tracks and
 * "voice/" for character lines. The table is data only, with no logic and no ordering that the
 * shown code depends on.
 */
using ZenmeNia;

namespace Game
{
    /// <summary>
    /// Fills the audio table that the base class keeps; callers use the ids, not the paths, so a
    /// clip can be moved or renamed by editing only the string here.
    /// </summary>
    public class GameAudioData : TallenorAudioBaseData
    {
        /// <summary>
        /// Each call pairs one enum member with one path. Enum names must match exactly, case
        /// included, so Player01_… and player02_… are different spellings that both have to exist
        /// as written.
        /// </summary>
        public override void InitAudioDatas()
        {
            // The seven button clicks are separate ids with numbered files, so a caller picks a
            // variant by id, for example Button_Click_01 for a character tap.
            AddAudioData(TallenorAudioID.Button_Click_01, "sound_effect/button_click_01");
            AddAudioData(TallenorAudioID.Button_Click_02, "sound_effect/button_click_02");
            AddAudioData(TallenorAudioID.Button_Click_03, "sound_effect/button_click_03");
            AddAudioData(TallenorAudioID.Button_Click_04, "sound_effect/button_click_04");
            AddAudioData(TallenorAudioID.Button_Click_05, "sound_effect/button_click_05");
            AddAudioData(TallenorAudioID.Button_Click_06, "sound_effect/button_click_06");
            AddAudioData(TallenorAudioID.Button_Click_07, "sound_effect/button_click_07");
            AddAudioData(TallenorAudioID.Box_Click, "sound_effect/box_click");
            AddAudioData(TallenorAudioID.Box_Open, "sound_effect/box_open");
            AddAudioData(TallenorAudioID.Coins_Bling, "sound_effect/coins_bling");
            AddAudioData(TallenorAudioID.Contest_Applause, "sound_effect/contest_applause");
            AddAudioData(TallenorAudioID.Contest_Cards_In, "sound_effect/contest_cards_in");
            AddAudioData(TallenorAudioID.Contest_Cheering, "sound_effect/contest_cheering");
            AddAudioData(TallenorAudioID.Contest_Counting_Down, "sound_effect/contest_counting_down");
            AddAudioData(TallenorAudioID.Contest_Fireworks, "sound_effect/contest_fireworks");
            AddAudioData(TallenorAudioID.Contest_Lighting_Up_Stars, "sound_effect/contest_lighting_up_stars");
            AddAudioData(TallenorAudioID.Contest_Miss, "sound_effect/contest_miss");
            AddAudioData(TallenorAudioID.Contest_Not_Winning, "sound_effect/contest_not_winning");
            AddAudioData(TallenorAudioID.Contest_Picturing, "sound_effect/contest_picturing");
            AddAudioData(TallenorAudioID.Contest_Plosive, "sound_effect/contest_plosive");
            AddAudioData(TallenorAudioID.Contest_Score_Raising, "sound_effect/contest_score_raising");
            AddAudioData(TallenorAudioID.Contest_VS_In, "sound_effect/contest_vs_in");
            // The hair salon ids each name one tool or step, one clip each; the four
            // louse-catching clips are separate numbered variants.
            AddAudioData(TallenorAudioID.Hair_Salon_Blower, "sound_effect/hair_salon_blower");
            AddAudioData(TallenorAudioID.Hair_Salon_Catching_Louse_01, "sound_effect/hair_salon_catching_louse_01");
            AddAudioData(TallenorAudioID.Hair_Salon_Catching_Louse_02, "sound_effect/hair_salon_catching_louse_02");
            AddAudioData(TallenorAudioID.Hair_Salon_Catching_Louse_03, "sound_effect/hair_salon_catching_louse_03");
            AddAudioData(TallenorAudioID.Hair_Salon_Catching_Louse_04, "sound_effect/hair_salon_catching_louse_04");
            AddAudioData(TallenorAudioID.Hair_Salon_Changing_Color, "sound_effect/hair_salon_changing_color");
            AddAudioData(TallenorAudioID.Hair_Salon_Comb, "sound_effect/hair_salon_comb");
            AddAudioData(TallenorAudioID.Hair_Salon_Shampoo, "sound_effect/hair_salon_shampoo");
            AddAudioData(TallenorAudioID.Hair_Salon_Shower_Head, "sound_effect/hair_salon_shower_head");
            AddAudioData(TallenorAudioID.Contest_Result, "sound_effect/contest_result");
            // The spa ids point at numerically named files instead of descriptive ones, so the
            // path cannot be guessed from the id and must be checked here when assets change.
            AddAudioData(TallenorAudioID.Spa_Cleanser, "sound_effect/7.01");
            AddAudioData(TallenorAudioID.Spa_PimpleSwab, "sound_effect/7.04");
            AddAudioData(TallenorAudioID.Spa_Pimple, "sound_effect/7.05");
            AddAudioData(TallenorAudioID.Spa_NosestripUp, "sound_effect/7.06");
            AddAudioData(TallenorAudioID.Spa_NosestripDown, "sound_effect/7.07");
            AddAudioData(TallenorAudioID.Spa_Steam, "sound_effect/7.08");
            AddAudioData(TallenorAudioID.Spa_Pouch, "sound_effect/7.09");
            AddAudioData(TallenorAudioID.Spa_Concealer, "sound_effect/7.10");
            AddAudioData(TallenorAudioID.Spa_Perfume, "sound_effect/7.11");
            // Coins_Fall sits after the spa block, apart from Coins_Bling; its place in the list
            // carries no meaning.
            AddAudioData(TallenorAudioID.Coins_Fall, "sound_effect/coins_fall");
            // Background music lives under "bgm/", and these ids keep their lowercase asset names
            // unchanged.
            AddAudioData(TallenorAudioID.squad_girl_activities_1_music, "bgm/squad_girl_activities_1_music");
            AddAudioData(TallenorAudioID.squad_girl_activities_2_music, "bgm/squad_girl_activities_2_music");
            AddAudioData(TallenorAudioID.squad_girl_map_music, "bgm/squad_girl_map_music");
            AddAudioData(TallenorAudioID.squad_girl_runway_1_music, "bgm/squad_girl_runway_1_music");
            AddAudioData(TallenorAudioID.squad_girl_runway_2_music, "bgm/squad_girl_runway_2_music");
            // Voice paths join a player prefix and a line name with "@"; the three players each
            // have the same four lines.
            AddAudioData(TallenorAudioID.Player01_Clothes_pose01, "voice/player01@clothes_pose01");
            AddAudioData(TallenorAudioID.Player01_Clothes_pose02, "voice/player01@clothes_pose02");
            AddAudioData(TallenorAudioID.Player01_Du_jacket, "voice/player01@du_jacket");
            AddAudioData(TallenorAudioID.Player01_Du_sleeve, "voice/player01@du_sleeve");
            AddAudioData(TallenorAudioID.player02_Clothes_pose01, "voice/player02@clothes_pose01");
            AddAudioData(TallenorAudioID.player02_Clothes_pose02, "voice/player02@clothes_pose02");
            AddAudioData(TallenorAudioID.player02_Du_jacket, "voice/player02@du_jacket");
            AddAudioData(TallenorAudioID.player02_Du_sleeve, "voice/player02@du_sleeve");
            AddAudioData(TallenorAudioID.player03_Clothes_pose01, "voice/player03@clothes_pose01");
            AddAudioData(TallenorAudioID.player03_Clothes_pose02, "voice/player03@clothes_pose02");
            AddAudioData(TallenorAudioID.player03_Du_jacket, "voice/player03@du_jacket");
            AddAudioData(TallenorAudioID.player03_Du_sleeve, "voice/player03@du_sleeve");
            // Photo-session lines use the bare "player@" prefix, so they are shared by all
            // characters and not tied to one player number.
            AddAudioData(TallenorAudioID.player_Photo_camera01, "voice/player@photo_camera01");
            AddAudioData(TallenorAudioID.player_Photo_camera02, "voice/player@photo_camera02");
            AddAudioData(TallenorAudioID.player_Photo_camera03, "voice/player@photo_camera03");
            AddAudioData(TallenorAudioID.player_Photo_crown, "voice/player@photo_crown");
            AddAudioData(TallenorAudioID.player_Photo_crown2, "voice/player@photo_crown2");
            AddAudioData(TallenorAudioID.player_Photo_glad, "voice/player@photo_glad");
        }
    }
}
