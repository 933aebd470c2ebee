/*
 * Holds the string names used to find UI prefabs, controls, music and effects. UIWindowManager
 * maps each window ID to one of the panel names. Those names are loaded under the Prefabs/UI/
 * folder and used as keys into GameResourceManager, so each value must match its asset's name
 * exactly. The other groups are asset names passed to callers such as
 * UtilityFunction.AddButtonClickListener.
 */
using UnityEngine;
/// <summary>
/// Members are const, so their values are copied into each caller at compile time, and a changed
/// value needs those callers rebuilt.
/// </summary>
public class UIResourcePath
{
    //UI PanelPath
     public const string UI_LOGIN_PANEL = "prefab_ui_login_panel";
     public const string UI_LOADING_PANEL = "LoadingPanel";
     /// <summary>
     /// The prefab_ui_ prefix here and on the login entry is part of the asset name, unlike the
     /// plain names around it, so it can't be dropped.
     /// </summary>
     public const string UI_BATTLE_PANEL = "prefab_ui_battle_panel";
     public const string UI_MAINSCENE_PANEL = "MainScenePanel";
     public const string UI_SELECTHERO_PANEL = "SelectHeroPanel";
     public const string UI_SELECTLEVEL_PANEL = "SelectLevelPanel";
     public const string UI_RESULT_PANEL = "ResultPanel";
     public const string UI_SETTING_PANEL = "SettingPanel";
     public const string UI_BUYDIAMOND_PANEL = "BuyDiamondPanel";
     public const string UI_BUYPOWER_PANEL = "BuyPowerPanel";
     public const string UI_PAUSE_PANEL = "PausePanel";
     public const string UI_LOGINREWARD_PANEL = "LoginRewardPanel";
     public const string UI_ACHIEVEMENT_PANEL = "AchievementPanel";
     public const string UI_NEWBIEGUIDE_PANEL = "NewbieGuidePanel";
     public const string UI_EXIT_PANEL = "ExitPanel";
     public const string UI_SPLASH_PANEL = "SplashPanel";
     public const string UI_BUYCONFIRM_PANEL = "BuyConfirmPanel";
     public const string UI_UNLOCK_PANEL = "UnlockPanel";
     public const string UI_CUTSCENES_PANEL = "CutScenesPanel";
     public const string UI_ALBUM_PANEL = "AlbumPanel";
     public const string UI_SHOP_PANEL = "ShopPanel";
     public const string UI_GET_PANEL = "GetPanel";
     public const string UI_BUYKEY_PANEL = "BuyKeyPanel";
     public const string UI_MAINMENU_PANEL = "MainMenuPanel";
     public const string UI_HERODETAIL_PANEL = "HeroDetailPanel";
     public const string UI_GOLDFINGER_PANEL = "GoldFingerPanel";
     public const string UI_NEWBIEGUIDEUI_PANEL = "NewbieGuideUIPanel";
     public const string UI_TIPS_PANEL = "TipsPanel";
     public const string UI_TEXTTIPS_PANEL = "TextTipsPanel";
     public const string UI_STORYANIM_PANEL = "StoryAnimPanel";
     public const string UI_RANKING_PANEL = "RankPanel";
     public const string UI_GIFT_PANEL = "GiftPanel";
     /// <summary>
     /// The value matches the MonthRewardPanel class name; the window that MonthRewardPanelMgr
     /// opens is found through this string.
     /// </summary>
     public const string UI_MONTHREWRAD_PANEL = "MonthRewardPanel";
     public const string UI_IDENTIFY_PANEL = "IdentifyPanel";
     /// <summary>
     /// Every panel constant in this group has an entry in UIWindowManager's constructor. A new
     /// panel needs both a constant here and a line there, or the dictionary lookup in ShowWindow
     /// throws KeyNotFoundException.
     /// </summary>
     public const string UI_BUY_TELLFARE_PANEL = "BuyTellFarePanel";


    // Joystick和button
    public const string UI_BUTTON_LEFT = "ControlLeft";
    /// <summary>
    /// Input control names; as with the panels, renaming the object or asset means changing the
    /// string here too.
    /// </summary>
    public const string UI_BUTTON_RIGHT = "ControlRight";
    public const string UI_BUTTON_JUMP = "Jump";
    public const string UI_BUTTON_ATTACK = "Attack";

    // 音效
    public const string MUSIC_MAINSCENE = "music_mainscene";
    public const string MUSIC_GAME = "music_game";
    public const string MUSIC_START_ANIM = "music_start_anim";

    // 通用
    public const string EFFECT_TRAMPLE_ENEMY = "effect_trample_enemy";
    public const string EFFECT_ENEMY_DEAD = "effect_enemy_dead";
    public const string EFFECT_GET_PROP = "effect_get_prop";
    public const string EFFECT_GET_HINT = "effect_get_hint";
    public const string EFFECT_SPRING = "effect_spring";
    public const string EFFECT_FLOOR = "effect_floor";
    public const string EFFECT_SMASH = "effect_smash";
    public const string EFFECT_CHANGE_HERO = "effect_change_hero";
    public const string EFFECT_ROPE = "effect_rope";
    public const string EFFECT_ROPE_SWING = "effect_rope_swing";
    public const string EFFECT_JUMP = "effect_jump";
    public const string EFFECT_HERO_INJURED = "effect_hero_injured";
    public const string EFFECT_WALK = "effect_walk";

    //绿皮
    public const string EFFECT_PINOCCHIO_ATTACK = "effect_pinocchio_attack";
    /// <summary>
    /// Each group below collects one character's effects, named with that character's prefix.
    /// </summary>
    public const string EFFECT_PINOCCHIO_AIRATTACK = "effect_pinocchio_airattack";
    public const string EFFECT_PINOCCHIO_MOVEATTACK = "effect_pinocchio_moveattack";
    public const string EFFECT_PINOCCHIO_STANDBY = "effect_pinocchio_standby";
    //狐
    public const string EFFECT_PUSSINBOOTS_ATTACK = "effect_pussinboots_attack";
    public const string EFFECT_PUSSINBOOTS_ATTACK_HIT = "effect_pussinboots_attack_hit";
    public const string EFFECT_PUSSINBOOTS_STANDBY = "effect_pussinboots_standby";
    //蓝P
    public const string EFFECT_LRC_SUMMON = "effect_lrc_summon";
    public const string EFFECT_LRC_STANDBY = "effect_lrc_standby";
    public const string EFFECT_LRC_SUMMON_GTOUND = "effect_lrc_summon_ground";
    //绿宝
    public const string EFFECT_ANNIE_ATTACK = "effect_annie_attack";
    public const string EFFECT_ANNIE_AIRATTACK = "effect_annie_airattack";
    /// <summary>
    /// Holds the same string as EFFECT_ANNIE_ATTACK, so both names load one effect.
    /// </summary>
    public const string EFFECT_ANNIE_MOVEATTACK = "effect_annie_attack";
    public const string EFFECT_ANNIE_STANDBY = "effect_annie_standby";
    public const string EFFECT_ANNIE_ATTACK_HIT = "effect_annie_attack_hit";
    //彼得潘
    public const string EFFECT_PETERPAN_ATTACK = "effect_peterpan_attack";
    public const string EFFECT_PETERPAN_STANDBY = "effect_peterpan_standby";
    //黑王后
    public const string EFFECT_QUEEN_ATTACK = "effect_queen_attack";
    //光神
    public const string EFFECT_LIGHTGOD_ATTACK = "effect_lightgod_attack";
    public const string EFFECT_LIGHTGOD_MOVEATTACK = "effect_lightgod_moveattack";
    //神灯主角
    public const string EFFECT_ALADDIN_ATTACK = "effect_aladdin_attack";

    public const string EFFECT_LOSE = "effect_lose";
    public const string EFFECT_WIN = "effect_win";

    //场景道具
    public const string EFFECT_OPEN_BOOK = "effect_open_book";
    public const string EFFECT_PUSH_STONE = "effect_push_stone";
    public const string EFFECT_PUSH_STONE_GOING = "effect_push_stone_going";
    public const string EFFECT_WALL_FALL = "effect_wall_fall";
    public const string EFFECT_LAUNCHER = "effect_launcher";

    //UI
    public const string EFFECT_CLICK_BUTTON = "effect_click_btn"; // 所有按钮及列表点击
    /// <summary>
    /// MonthRewardPanel passes EFFECT_CLICK_BUTTON, above, to AddButtonClickListener for both of
    /// its buttons; this is a separate name for another effect.
    /// </summary>
    public const string EFFECT_SELECT_LEVEL_BUTTON = "effect_select_level_btn"; // 选关方块点击
}
