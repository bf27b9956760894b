/*
 * Holds static lookup tables for a slot game: state enums, symbol and atlas ids, nine line
 * records, sprite-animation lists, per-symbol records and the integer symbol strips. The tables
 * refer to each other by position. SlotGame_SymbolInfo and ScatterGame_SymbolInfo pick their
 * animations out of SlotGame_SymbolAnime by array index, and the bonus index constants point into
 * BounsGame_SymbolAnime. Static initializers run in textual order, so each array must be declared
 * after any array it reads. Every table is a public static field, shared by all readers and
 * reachable without an instance of the component.
 */
using UnityEngine;
using System.Collections.Generic;

using iGaming;

/// <summary>
/// The nested enums are cast to int inside the tables below, as atlas numbers and dictionary keys.
/// Inserting or reordering members therefore changes which atlas a table row points at, with no
/// compile error.
/// </summary>
public class AmazonStar_Define : MonoBehaviour {

/// <summary>
/// AS_NONE is -1, outside the 0-based run. AS_STATE_MAX takes 7, which equals the number of states
/// from AS_WAIT (0) to AS_WAIT_FREE_GAME_START (6).
/// </summary>
public enum AS_ManagerState
    {
        AS_NONE = -1,
        AS_WAIT = 0,
        AS_WAIT_JOIN_COMPLETE, 
        AS_INIT, 
        AS_WAIT_SPIN_CLICK, 
        AS_WAIT_SPIN_ACK, 
        AS_WAIT_DO_STOP,
        AS_WAIT_FREE_GAME_START,
        AS_STATE_MAX
    }

    /// <summary>
    /// Values run NONE -1, MAIN 0, DOUBLE 1, FREE 2, SUN_TEMPLE 3. Unlike the other state enums
    /// here, it has no MAX member.
    /// </summary>
    public enum AS_GameState
    {
        AS_GAME_STATE_NONE = -1,
        AS_GAME_STATE_MAIN = 0,
        AS_GAME_STATE_DOUBLE, 
        AS_GAME_STATE_FREE,
        AS_GAME_STATE_SUN_TEMPLE,
    }

    /// <summary>
    /// Every value is explicit, 0 to 5, and WHEEL_STATE_MAX is 6. NONE is 0 rather than -1, so
    /// default(WheelState) and a zero-initialised field both read as WHEEL_STATE_NONE.
    /// </summary>
    public enum WheelState
    {
        WHEEL_STATE_NONE = 0,
        WHEEL_STATE_STOP = 1,
        WHEEL_STATE_SPING = 2,
        WHEEL_STATE_SPING_FUZZY = 3,
        WHEEL_STATE_SPING_FUZZY_FAST = 4,
        WHEEL_STATE_ANIMING = 5,
        WHEEL_STATE_MAX
    }

    /// <summary>
    /// Values 0 to 12 are the atlas numbers stored in SlotGame_SymbolAnime rows and used as keys of
    /// DIC_DEFAULT_SPRITE_NAME; DEFAULT_MAX is 13. The wild and the sun each have an idle atlas
    /// (06, 08) apart from their turn atlas (07, 09). The eagle's idle frames sit in atlas 12,
    /// while the other five animals keep theirs in their main atlas.
    /// </summary>
    public enum SlotGameAtlasIndex
    {
        SLOG_GAME_ATLAS_00_FROG,
        SLOG_GAME_ATLAS_01_MONKEY,
        SLOG_GAME_ATLAS_02_ALLIGATOR,
        SLOG_GAME_ATLAS_03_LEOPARD,
        SLOG_GAME_ATLAS_04_PYTHON,
        SLOG_GAME_ATLAS_05_EAGLE,
        
        SLOG_GAME_ATLAS_06_WIZARDANIMNORMAL,
        SLOG_GAME_ATLAS_07_WIZARDTURN,
        
        SLOG_GAME_ATLAS_08_SUNANIMNORMAL,
        SLOG_GAME_ATLAS_09_SUNTURN,
        
        SLOG_GAME_ATLAS_10_BONUS,
        SLOG_GAME_ATLAS_11_FREE_SPINS,

        SLOG_GAME_ATLAS_12_EAGLEANIM_NORMAL,

        DEFAULT_MAX
    }
    /// <summary>
    /// Values 0, 1 and 2, with MAX as 3, are the atlas numbers in BounsGame_SymbolAnime. The same
    /// int therefore names a different atlas depending on which table it came from.
    /// </summary>
    public enum BounsGameAtlasIndex
    {
        BOUNS_GAME_ATLAS_01,
        BOUNS_GAME_ATLAS_02,
        BOUNS_GAME_ATLAS_03,
        BOUNS_GAME_ATLAS_MAX

    }
    /// <summary>
    /// Values 0 to 7 equal both the row position in SlotGame_SymbolInfo and that row's second
    /// constructor argument, and they are the numbers written in FakeWheel. Only the strip at index
    /// 6 of FakeWheel contains 6 (M6_WILD) and 7 (M7_SUN).
    /// </summary>
    public enum AmazonStar_SymbolID
    {
        M0_FROG,
        M1_MONKEY,
        M2_ALLIGATOR,
        M3_LEOPARD,
        M4_PYTHON,
        M5_EAGLE,
        M6_WILD,
        M7_SUN
    }
    /// <summary>
    /// 0 and 1 match the rows of ScatterGame_SymbolInfo and are the only values found in
    /// ScatterFakeWheel.
    /// </summary>
    public enum AmazonStar_ScatterSymbolID
    {
        M0_BONUS,
        M1_FREESPINS
    }

    /// <summary>
    /// Numbered 30 to 36, above the 0 to 7 range of AmazonStar_SymbolID, so a bonus symbol id never
    /// equals a reel symbol id.
    /// </summary>
    public enum AmazonStar_BounsSymbolID
    {
        SYMBOL_SUNTEMPLE_NONE = 30, 
        SYMBOL_SUNTEMPLE_0_UNSELECT = 31,
        SYMBOL_SUNTEMPLE_1_SUN = 32,
        SYMBOL_SUNTEMPLE_2_STAR1 = 33,
        SYMBOL_SUNTEMPLE_3_STAR2 = 34,
        SYMBOL_SUNTEMPLE_4_STAR3 = 35,
        SYMBOL_SUNTEMPLE_5_EXIT = 36,
    }

    /// <summary>
    /// Positions in SlotGame_SymbolAnime of the sun and wild overlay sequences.
    /// </summary>
    public enum SYMBOL_ANIME_ID
    {
        /// <summary>
        /// 18 is wizard_animNormal, the same entry SlotGame_SymbolInfo gives the wild as its fourth
        /// animation.
        /// </summary>
        WILD_ON_BETLINE_ON_MAIN_IN_FREE = 18,
        /// <summary>
        /// 23 is sun_animNormal, the entry the sun row of SlotGame_SymbolInfo uses as its fourth
        /// animation.
        /// </summary>
        SUN_ON_SPRED_ON_SINGLE_ROUND = 23,
        /// <summary>
        /// 36 is sun_animNormal_loop, not sun_animNormal_re at 35. Adding or removing any entry
        /// before these in SlotGame_SymbolAnime shifts all three values.
        /// </summary>
        SUN_ON_SPRED_OFF = 36,
    }

    /// <summary>
    /// Rows of SlotGame_SymbolInfo: SYMBOL1 is the frog (0) ... SYMBOL7 the wild (6).
    /// </summary>
    public enum SYMBOL_ID
    {
        /// <summary>
        /// Seven members against eight rows in SlotGame_SymbolInfo, so the sun row at 7 has no name
        /// here.
        /// </summary>
        SYMBOL1, SYMBOL2, SYMBOL3, SYMBOL4, SYMBOL5, SYMBOL6, SYMBOL7
    }

    // 圖素資訊
    public static AmazonStar_LineInfo[] LineInfo = new AmazonStar_LineInfo[]{
        new AmazonStar_LineInfo(new int[]{4, 6, 1}, new Vector2(-233, 30), new Vector2(0, 30), new Vector2(233, 30), Color.blue),  //1
        new AmazonStar_LineInfo(new int[]{5, 6, 2}, new Vector2(-117, 232), new Vector2(0, 30), new Vector2(116, -172), Color.blue),  //2
        new AmazonStar_LineInfo(new int[]{3, 6, 0}, new Vector2(116, 230), new Vector2(0, 30), new Vector2(-116, -170), Color.blue),  //3
        new AmazonStar_LineInfo(new int[]{4, 6, 5}, new Vector2(-128, 219), new Vector2(-28, 45), new Vector2(-228, 45), Color.blue),  //4
        new AmazonStar_LineInfo(new int[]{5, 6, 0}, new Vector2(-100, 236), new Vector2(0, 60), new Vector2(100, 236), Color.blue),//5
        new AmazonStar_LineInfo(new int[]{0, 6, 1}, new Vector2(128, 220), new Vector2(28, 46), new Vector2(228, 46), Color.blue),//6
        new AmazonStar_LineInfo(new int[]{1, 6, 2}, new Vector2(128, -160), new Vector2(28, 16), new Vector2(228, 16), Color.blue),//7
        new AmazonStar_LineInfo(new int[]{2, 6, 3}, new Vector2(100, -180), new Vector2(0, -7), new Vector2(-100, -180), Color.blue),//8
        new AmazonStar_LineInfo(new int[]{3, 6, 4}, new Vector2(-128, -160), new Vector2(-28, 16), new Vector2(-228, 16), Color.blue),//9
    };

    // 圖素播放index
    public const int bouns02_Statue_FlowCoinIndex = 9;

    /// <summary>
    /// These, together with bouns02_Statue_FlowCoinIndex at 9, mark the StatueA entry of four-entry
    /// runs in BounsGame_SymbolAnime; B, C and D follow in order. For example, StatueC gas is 13 +
    /// 2 = 15 and StatueD open-mouth is 17 + 3 = 20.
    /// </summary>
    public const int bouns02_Statue_GasIndex = 13;
    public const int bouns02_Statue_OpenMouthIndex = 17;
    /// <summary>
    /// The third stage has only StatueA and StatueB, so its runs are two long: FlowCoinLV3 at 22
    /// and 23, Gas at 24 and 25. GoldFlow at 26 has no constant.
    /// </summary>
    public const int bouns03_Statue_FlowCoinIndex = 22;
    public const int bouns03_Statue_GasIndex = 24;

    /// <summary>
    /// Totem runs hold four entries each: broken A to D at 0 to 3 and glow A to D at 4 to 7. The
    /// first-stage gate at 8 has no constant.
    /// </summary>
    public const int bouns01_Totem_BrokeIndex = 0;

    public const int bouns01_Totem_GlowIndex = 4;

    /// <summary>
    /// 45 entries, read by position. Positions 0 to 17 hold three entries per animal in SymbolID
    /// order (turn, fuzzy, fuzzy-fast), so animal k starts at 3 * k; the python (4), for example,
    /// starts at 12. Positions 18 to 22 are the wild's idle, glow, turn and two fuzzy entries, and
    /// 23 to 26 the sun's. Positions 27 to 34 cover the two scatters, 35 to 38 reversed and looping
    /// parts of the sun and wild idle sequences, and 39 to 44 one idle entry per animal. Turn and
    /// fuzzy entries end in 15, 7 or 1; idle, glow and loop entries end in -1.
    /// </summary>
    public static AmazonStar_AnimeInfo[] SlotGame_SymbolAnime = new AmazonStar_AnimeInfo[] {
        new AmazonStar_AnimeInfo("frog_turn", (int)SlotGameAtlasIndex.SLOG_GAME_ATLAS_00_FROG, "frog_turn_0", 0, 30, 0, 15),	// M0_FROGturn IDX0 - 2 sec
		new AmazonStar_AnimeInfo("frog_turnFuzzy", (int)SlotGameAtlasIndex.SLOG_GAME_ATLAS_00_FROG, "frog_turnFuzzy_00", 0, 4, 0, 1), // M0_FROGturnFuzzy IDX1 - 4 sec
		new AmazonStar_AnimeInfo("frog_turnFuzzyFast", (int)SlotGameAtlasIndex.SLOG_GAME_ATLAS_00_FROG, "frog_turnFuzzyFast_00", 0, 3, 0, 1),
		// M0_FROGturnFuzzyFast IDX2
		new AmazonStar_AnimeInfo("Monkey_turn", (int)SlotGameAtlasIndex.SLOG_GAME_ATLAS_01_MONKEY, "Monkey_turn_0", 0, 30, 0, 15), // M1_MONKEYturn IDX0 - 2 sec
		new AmazonStar_AnimeInfo("Monkey_turnFuzzy", (int)SlotGameAtlasIndex.SLOG_GAME_ATLAS_01_MONKEY, "Monkey_turnFuzzy_00", 0, 4, 0, 1), // M1_MONKEYturnFuzzy IDX1 - 4 sec
		new AmazonStar_AnimeInfo("Monkey_turnFuzzyFast", (int)SlotGameAtlasIndex.SLOG_GAME_ATLAS_01_MONKEY, "Monkey_turnFuzzyFast_00", 0, 3, 0, 1),
		// M1_MONKEYturnFuzzyFast IDX2
		new AmazonStar_AnimeInfo("alligator_turn", (int)SlotGameAtlasIndex.SLOG_GAME_ATLAS_02_ALLIGATOR, "alligator_turn_0", 0, 30, 0, 15),
		// M2_ALLIGATORturn IDX0 - 2 sec
		new AmazonStar_AnimeInfo("alligator_turnFuzzy", (int)SlotGameAtlasIndex.SLOG_GAME_ATLAS_02_ALLIGATOR, "alligator_turnFuzzy_00", 0, 4, 0, 1),
		 // M2_ALLIGATORturnFuzzy IDX1 - 4 sec
		new AmazonStar_AnimeInfo("alligator_turnFuzzyFast", (int)SlotGameAtlasIndex.SLOG_GAME_ATLAS_02_ALLIGATOR, "alligator_turnFuzzyFast_00", 0, 3, 0, 1),
		// M2_ALLIGATORturnFuzzyFast IDX2
		new AmazonStar_AnimeInfo("leopard_turn", (int)SlotGameAtlasIndex.SLOG_GAME_ATLAS_03_LEOPARD, "leopard_turn_0", 0, 30, 0, 15),
		// M3_LEOPARDturn IDX0 - 2 sec
		new AmazonStar_AnimeInfo("leopard_turnFuzzy", (int)SlotGameAtlasIndex.SLOG_GAME_ATLAS_03_LEOPARD, "leopard_turnFuzzy_00", 0, 4, 0, 1),
		// M3_LEOPARDturnFuzzy IDX1 - 4 sec
		new AmazonStar_AnimeInfo("leopard_turnFuzzyFast", (int)SlotGameAtlasIndex.SLOG_GAME_ATLAS_03_LEOPARD, "leopard_turnFuzzyFast_00", 0, 3, 0, 1),
		// M3_LEOPARDturnFuzzyFast IDX2
		new AmazonStar_AnimeInfo("python_turn", (int)SlotGameAtlasIndex.SLOG_GAME_ATLAS_04_PYTHON, "python_turn_0", 0, 30, 0, 15),
		// M4_PYTHONturn IDX0 - 2 sec
		new AmazonStar_AnimeInfo("python_turnFuzzy", (int)SlotGameAtlasIndex.SLOG_GAME_ATLAS_04_PYTHON, "python_turnFuzzy_00", 0, 4, 0, 1),
		// M4_PYTHONturnFuzzy IDX1 - 4 sec
		new AmazonStar_AnimeInfo("python_turnFuzzyFast", (int)SlotGameAtlasIndex.SLOG_GAME_ATLAS_04_PYTHON, "python_turnFuzzyFast_00", 0, 3, 0, 1),
		// M4_PYTHONturnFuzzyFast IDX2
		new AmazonStar_AnimeInfo("eagle_turn", (int)SlotGameAtlasIndex.SLOG_GAME_ATLAS_05_EAGLE, "eagle_turn_0", 0, 30, 0, 15),
		// M5_EAGLEturn IDX0 - 2 sec
		new AmazonStar_AnimeInfo("eagle_turnFuzzy", (int)SlotGameAtlasIndex.SLOG_GAME_ATLAS_05_EAGLE, "eagle_turnFuzzy_00", 0, 4, 0, 1),
		// M5_EAGLEturnFuzzy IDX1 - 4 sec
		new AmazonStar_AnimeInfo("eagle_turnFuzzyFast", (int)SlotGameAtlasIndex.SLOG_GAME_ATLAS_05_EAGLE, "eagle_turnFuzzyFast_00", 0, 3, 0, 1),
		// M5_EAGLEturnFuzzyFast IDX2
		new AmazonStar_AnimeInfo("wizard_animNormal", (int)SlotGameAtlasIndex.SLOG_GAME_ATLAS_06_WIZARDANIMNORMAL, "wizard_animNormal_", 0, 32, 0, -1),
		// M6_WILDidle
		new AmazonStar_AnimeInfo("wizard_glow", (int)SlotGameAtlasIndex.SLOG_GAME_ATLAS_07_WIZARDTURN, "wizard_glow_", 0, 7, 0, -1),
		// M6_WILDglow
		new AmazonStar_AnimeInfo("wizardturn", (int)SlotGameAtlasIndex.SLOG_GAME_ATLAS_07_WIZARDTURN, "wizard_turn_", 0, 14, 0, 7),
		// M6_WILDturn
		new AmazonStar_AnimeInfo("wizardturnFuzzy", (int)SlotGameAtlasIndex.SLOG_GAME_ATLAS_07_WIZARDTURN, "wizard_turnFuzzy_", 0, 4, 0, 1),
		// M6_WILDturnFuzzy
		new AmazonStar_AnimeInfo("wizardturnFuzzyFast", (int)SlotGameAtlasIndex.SLOG_GAME_ATLAS_07_WIZARDTURN, "wizard_turnFuzzyFast_", 0, 3, 0, 1),
		// M6_WILDturnFuzzyFast
		new AmazonStar_AnimeInfo("sun_animNormal", (int)SlotGameAtlasIndex.SLOG_GAME_ATLAS_08_SUNANIMNORMAL, "sunanimNormal_", 0, 120, 0, -1),
		// M7_SUNidle
		new AmazonStar_AnimeInfo("sunturn", (int)SlotGameAtlasIndex.SLOG_GAME_ATLAS_09_SUNTURN, "sunturn_0", 0, 30, 0, 15),
		// M7_SUNturn
		new AmazonStar_AnimeInfo("sunFuzzy", (int)SlotGameAtlasIndex.SLOG_GAME_ATLAS_09_SUNTURN, "sunFuzzy_00", 0, 4, 0, 1),
		// M7_SUNturnFuzzy
		new AmazonStar_AnimeInfo("sunFuzzyFast", (int)SlotGameAtlasIndex.SLOG_GAME_ATLAS_09_SUNTURN, "sunFuzzyFast_00", 0, 3, 0, 1),
		// M7_SUNturnFuzzyFast

		// Scatter0_BONUS三合一
		new AmazonStar_AnimeInfo("Bonus_Anime", (int)SlotGameAtlasIndex.SLOG_GAME_ATLAS_10_BONUS, "Bonus_Anime_0", 0, 30, 0, -1),
		// M0_BONUSANIMATION_LOOP
		new AmazonStar_AnimeInfo("Bonus_Trun", (int)SlotGameAtlasIndex.SLOG_GAME_ATLAS_10_BONUS, "Bonus_Trun_", 0, 15, 0, 7),
		// M0_BONUSturn
		new AmazonStar_AnimeInfo("Bonus_TrunFuzzy", (int)SlotGameAtlasIndex.SLOG_GAME_ATLAS_10_BONUS, "Bonus_TrunFuzzy_00", 0, 4, 0, 1),
		// M0_BONUSTURN_FUZZY
		new AmazonStar_AnimeInfo("BONUSTrunFuzzyFast_000", (int)SlotGameAtlasIndex.SLOG_GAME_ATLAS_10_BONUS, "BONUSTrunFuzzyFast_00", 0, 3, 0, 1),
		// M0_BONUSTURN_FUZZY_FAST

		// SCATTER1_FREESPINS三合一
		new AmazonStar_AnimeInfo("FreeSpinsAnim", (int)SlotGameAtlasIndex.SLOG_GAME_ATLAS_11_FREE_SPINS, "FreeSpinsAnim_", 0, 30, 0, -1),
		// M1_FREESPINSANIMATION_LOOP
		new AmazonStar_AnimeInfo("FreeSpins_Trun", (int)SlotGameAtlasIndex.SLOG_GAME_ATLAS_11_FREE_SPINS, "FreeSpins_Trun_", 0, 15, 0, 7),
		// M1_FREESPINSturn
		new AmazonStar_AnimeInfo("FreeSpinsTrunFuzzy", (int)SlotGameAtlasIndex.SLOG_GAME_ATLAS_11_FREE_SPINS, "FreeSpinsTrunFuzzy_00", 0, 4, 0, 1),
		// M1_FREESPINS_TURN_FUZZY
		new AmazonStar_AnimeInfo("FreeSpinsTrunFuzzyFast", (int)SlotGameAtlasIndex.SLOG_GAME_ATLAS_11_FREE_SPINS, "FreeSpinsTrunFuzzyFast_00", 0, 3, 0, 1),
		// M1_FREESPINS_TURN_FUZZY_FAST
		new AmazonStar_AnimeInfo("sun_animNormal_re", (int)SlotGameAtlasIndex.SLOG_GAME_ATLAS_08_SUNANIMNORMAL, "sunanimNormal_", 120, 60, 0, -1),
		new AmazonStar_AnimeInfo("sun_animNormal_loop", (int)SlotGameAtlasIndex.SLOG_GAME_ATLAS_08_SUNANIMNORMAL, "sunanimNormal_", 60, 120, 0, -1),
		new AmazonStar_AnimeInfo("wizard_animNormal_re", (int)SlotGameAtlasIndex.SLOG_GAME_ATLAS_06_WIZARDANIMNORMAL, "wizard_animNormal_", 32, 17, 0, -1),
		new AmazonStar_AnimeInfo("wizard_animNormal_loop", (int)SlotGameAtlasIndex.SLOG_GAME_ATLAS_06_WIZARDANIMNORMAL, "wizard_animNormal_", 17, 32, 0, -1),
		new AmazonStar_AnimeInfo("frog_animNormal", (int)SlotGameAtlasIndex.SLOG_GAME_ATLAS_00_FROG, "frog_animNormal_", 0, 29, 0, -1),
		new AmazonStar_AnimeInfo("monkey_animNormal", (int)SlotGameAtlasIndex.SLOG_GAME_ATLAS_01_MONKEY, "monkey_animNormal_", 0, 29, 0, -1),
		new AmazonStar_AnimeInfo("alligator_animNormal", (int)SlotGameAtlasIndex.SLOG_GAME_ATLAS_02_ALLIGATOR, "alligator_animNormal_", 0, 29, 0, -1),
		new AmazonStar_AnimeInfo("leopard_animNormal", (int)SlotGameAtlasIndex.SLOG_GAME_ATLAS_03_LEOPARD, "leopard_animNormal_", 0, 29, 0, -1),
		new AmazonStar_AnimeInfo("python_animNormal", (int)SlotGameAtlasIndex.SLOG_GAME_ATLAS_04_PYTHON, "python_animNormal_", 0, 29, 0, -1),
		new AmazonStar_AnimeInfo("eagle_animNormal", (int)SlotGameAtlasIndex.SLOG_GAME_ATLAS_12_EAGLEANIM_NORMAL, "eagle_animNormal_", 0, 29, 0, -1),
		
	};

    /// <summary>
    /// 27 entries, read by position through the constants above. Stage-two statue entries and
    /// stage-three entries take two extra floats, and the second float is -101 for every stage-two
    /// statue. The open-mouth entries mirror each other: -193 and 193 for A and D, -87.5 and 87.5
    /// for B and C.
    /// </summary>
    public static AmazonStar_AnimeInfo[] BounsGame_SymbolAnime = new AmazonStar_AnimeInfo[]
    {
        new AmazonStar_AnimeInfo("bouns01_TotemBroke_A", (int)BounsGameAtlasIndex.BOUNS_GAME_ATLAS_01,
            "TotemBroke_A_0", 0, 7, 0, -1),
        new AmazonStar_AnimeInfo("bouns01_TotemBroke_B", (int)BounsGameAtlasIndex.BOUNS_GAME_ATLAS_01,
            "TotemBroke_B_0", 0, 7, 0, -1),
        new AmazonStar_AnimeInfo("bouns01_TotemBroke_C", (int)BounsGameAtlasIndex.BOUNS_GAME_ATLAS_01,
            "TotemBroke_C_0", 0, 7, 0, -1),
        new AmazonStar_AnimeInfo("bouns01_TotemBroke_D", (int)BounsGameAtlasIndex.BOUNS_GAME_ATLAS_01,
            "TotemBroke_D_0", 0, 7, 0, -1),
        new AmazonStar_AnimeInfo("bouns01_TotemA_Glow", (int)BounsGameAtlasIndex.BOUNS_GAME_ATLAS_01,
            "TotemA_Glow_0", 0, 7, 0, -1),
        new AmazonStar_AnimeInfo("bouns01_TotemB_Glow", (int)BounsGameAtlasIndex.BOUNS_GAME_ATLAS_01,
            "TotemB_Glow_0", 0, 7, 0, -1),
        new AmazonStar_AnimeInfo("bouns01_TotemC_Glow", (int)BounsGameAtlasIndex.BOUNS_GAME_ATLAS_01,
            "TotemC_Glow_0", 0, 7, 0, -1),
        new AmazonStar_AnimeInfo("bouns01_TotemD_Glow", (int)BounsGameAtlasIndex.BOUNS_GAME_ATLAS_01,
            "TotemD_Glow_0", 0, 7, 0, -1),
        new AmazonStar_AnimeInfo("bouns01_OpenGate", (int)BounsGameAtlasIndex.BOUNS_GAME_ATLAS_01,
            "Bonus01_OpenGate_00", 0, 7, 0, -1),
        new AmazonStar_AnimeInfo("bouns02_StatueA_FlowCoin", (int)BounsGameAtlasIndex.BOUNS_GAME_ATLAS_02,
            "StatueA_FlowCoin_", 0, 9, 0, -1, -191.425f, -101f),
        new AmazonStar_AnimeInfo("bouns02_StatueB_FlowCoin", (int)BounsGameAtlasIndex.BOUNS_GAME_ATLAS_02,
            "StatueB_FlowCoin_", 0, 11, 0, -1, -104.5f, -101f),
        new AmazonStar_AnimeInfo("bouns02_StatueC_FlowCoin", (int)BounsGameAtlasIndex.BOUNS_GAME_ATLAS_02,
            "StatueC_FlowCoin_", 0, 11, 0, -1, 102f, -101f),
        new AmazonStar_AnimeInfo("bouns02_StatueD_FlowCoin", (int)BounsGameAtlasIndex.BOUNS_GAME_ATLAS_02,
            "StatueD_FlowCoin_", 0, 9, 0, -1, 198f, -101f),
        new AmazonStar_AnimeInfo("bouns02_StatueA_Gas", (int)BounsGameAtlasIndex.BOUNS_GAME_ATLAS_02,
            "StatueA_Gas_", 0, 12, 0, -1, -170f, -101f),
        new AmazonStar_AnimeInfo("bouns02_StatueB_Gas", (int)BounsGameAtlasIndex.BOUNS_GAME_ATLAS_02,
            "StatueB_Gas_", 0, 12, 0, -1, -115f, -101f),
        new AmazonStar_AnimeInfo("bouns02_StatueC_Gas", (int)BounsGameAtlasIndex.BOUNS_GAME_ATLAS_02,
            "StatueC_Gas_", 0, 12, 0, -1, 97.9f, -101f),
        new AmazonStar_AnimeInfo("bouns02_StatueD_Gas", (int)BounsGameAtlasIndex.BOUNS_GAME_ATLAS_02,
            "StatueD_Gas_", 0, 12, 0, -1, 172.75f, -101f),
        new AmazonStar_AnimeInfo("bouns02_StatueA_OpenMouth", (int)BounsGameAtlasIndex.BOUNS_GAME_ATLAS_01,
            "StatueA_OpenMouth_", 0, 7, 0, -1, -193f, -101f),
        new AmazonStar_AnimeInfo("bouns02_StatueB_OpenMouth", (int)BounsGameAtlasIndex.BOUNS_GAME_ATLAS_02,
            "StatueB_OpenMouth_", 0, 7, 0, -1, -87.5f, -101f),
        new AmazonStar_AnimeInfo("bouns02_StatueC_OpenMouth", (int)BounsGameAtlasIndex.BOUNS_GAME_ATLAS_02,
            "StatueC_OpenMouth_", 0, 7, 0, -1, 87.5f, -101f),
        new AmazonStar_AnimeInfo("bouns02_StatueD_OpenMouth", (int)BounsGameAtlasIndex.BOUNS_GAME_ATLAS_01,
            "StatueD_OpenMouth_", 0, 7, 0, -1, 193f, -101f),
        new AmazonStar_AnimeInfo("bouns02_Bonus02__OpenGate", (int)BounsGameAtlasIndex.BOUNS_GAME_ATLAS_02,
            "Bonus02__OpenGate_", 0, 7, 0, -1),
        new AmazonStar_AnimeInfo("bouns03_StatueA_FlowCoinLV3", (int)BounsGameAtlasIndex.BOUNS_GAME_ATLAS_03,
            "StatueA_FlowCoinLV3_", 0, 13, 0, -1, -100f, 22.5f),
        new AmazonStar_AnimeInfo("bouns03_StatueB_FlowCoinLV3", (int)BounsGameAtlasIndex.BOUNS_GAME_ATLAS_03,
            "StatueB_FlowCoinLV3_", 0, 13, 0, -1, 96.65f, 22.5f),
        new AmazonStar_AnimeInfo("bouns03_StatueA_Gas_00", (int)BounsGameAtlasIndex.BOUNS_GAME_ATLAS_03,
            "StatueA_Gas_", 0, 12, 0, -1, -111.35f, 32.15f),
        new AmazonStar_AnimeInfo("bouns03_StatueB_Gas_00", (int)BounsGameAtlasIndex.BOUNS_GAME_ATLAS_03,
            "StatueB_Gas_", 0, 12, 0, -1, 105.35f, 32.4f),
        new AmazonStar_AnimeInfo("GoldFlow", (int)BounsGameAtlasIndex.BOUNS_GAME_ATLAS_03,
            "GoldFlow_", 0, 15, 0, -1, 0f, 0f)
    };

    /// <summary>
    /// Each row passes a turn, a fuzzy, a fuzzy-fast and an idle entry of SlotGame_SymbolAnime,
    /// plus a background name. For the animals the idle index 3 * 13 + k evaluates to 39 + k; the
    /// eagle (5), for example, gets 44, eagle_animNormal. The wild and the sun take 18 and 23
    /// instead, with an empty background name. This array reads SlotGame_SymbolAnime during static
    /// initialization, so it must stay declared below it, and its literal indices must follow any
    /// change to that array.
    /// </summary>
    public static AmazonStar_SymbolInfo[] SlotGame_SymbolInfo = new AmazonStar_SymbolInfo[]{
        new AmazonStar_SymbolInfo("M0_Frog", 0, 2, SlotGame_SymbolAnime[0], SlotGame_SymbolAnime[1], SlotGame_SymbolAnime[2], SlotGame_SymbolAnime[3 * 13 + 0],"frogBG"),  //0
		new AmazonStar_SymbolInfo("M1_Monkey", 1, 2, SlotGame_SymbolAnime[3], SlotGame_SymbolAnime[4], SlotGame_SymbolAnime[5], SlotGame_SymbolAnime[3 * 13 + 1],"monkeyBG"),  //1
		new AmazonStar_SymbolInfo("M2_Alligator", 2, 2, SlotGame_SymbolAnime[6], SlotGame_SymbolAnime[7], SlotGame_SymbolAnime[8], SlotGame_SymbolAnime[3 * 13 + 2],"alligatorBG"), //2
		new AmazonStar_SymbolInfo("M3_Leopard", 3, 2, SlotGame_SymbolAnime[9], SlotGame_SymbolAnime[10], SlotGame_SymbolAnime[11], SlotGame_SymbolAnime[3 * 13 + 3],"leopardBG"),  //3
		new AmazonStar_SymbolInfo("M4_Python", 4, 2, SlotGame_SymbolAnime[12], SlotGame_SymbolAnime[13], SlotGame_SymbolAnime[14], SlotGame_SymbolAnime[3 * 13 + 4] ,"pythonBG"),  //4
		new AmazonStar_SymbolInfo("M5_Eagle", 5, 2, SlotGame_SymbolAnime[15], SlotGame_SymbolAnime[16], SlotGame_SymbolAnime[17], SlotGame_SymbolAnime[3 * 13 + 5],"eagleBG"),  //5
		new AmazonStar_SymbolInfo("M6_Wild", 6, 2, SlotGame_SymbolAnime[20], SlotGame_SymbolAnime[21], SlotGame_SymbolAnime[22], SlotGame_SymbolAnime[18] ,""),  //6  =>此符號特殊，所以bgImage指定為空字串
		new AmazonStar_SymbolInfo("M7_Sun", 7, 2, SlotGame_SymbolAnime[24], SlotGame_SymbolAnime[25], SlotGame_SymbolAnime[26], SlotGame_SymbolAnime[23],"") //7  =>此符號特殊，所以bgImage指定為空字串
		
	};

    /// <summary>
    /// Uses the same four-slot layout for the two scatters: turn, fuzzy and fuzzy-fast at 28 to 30
    /// and 32 to 34, with the looping entries 27 and 31 last.
    /// </summary>
    public static AmazonStar_SymbolInfo[] ScatterGame_SymbolInfo = new AmazonStar_SymbolInfo[]{
        new AmazonStar_SymbolInfo("M0_Bonus", 0, 2, SlotGame_SymbolAnime[28], SlotGame_SymbolAnime[29], SlotGame_SymbolAnime[30], SlotGame_SymbolAnime[27],""),
		new AmazonStar_SymbolInfo("M1_FreeSpins", 1, 2, SlotGame_SymbolAnime[32], SlotGame_SymbolAnime[33], SlotGame_SymbolAnime[34], SlotGame_SymbolAnime[31],""),

	};
    
    /// <summary>
    /// Has a key for each of the 13 atlas values below DEFAULT_MAX. The indexer throws
    /// KeyNotFoundException for DEFAULT_MAX or any other int, while TryGetValue returns false. Each
    /// value begins with the sprite prefix of an entry on that atlas; frog_turn_000, for example,
    /// begins with frog_turn_0.
    /// </summary>
    public static Dictionary<int, string> DIC_DEFAULT_SPRITE_NAME = new Dictionary<int, string>(){
        {(int)SlotGameAtlasIndex.SLOG_GAME_ATLAS_00_FROG, "frog_turn_000"},
        {(int)SlotGameAtlasIndex.SLOG_GAME_ATLAS_01_MONKEY, "Monkey_turn_000"},
        {(int)SlotGameAtlasIndex.SLOG_GAME_ATLAS_02_ALLIGATOR, "alligator_turn_000"},
        {(int)SlotGameAtlasIndex.SLOG_GAME_ATLAS_03_LEOPARD, "leopard_turn_000"},
        {(int)SlotGameAtlasIndex.SLOG_GAME_ATLAS_04_PYTHON, "python_turn_000"},
        {(int)SlotGameAtlasIndex.SLOG_GAME_ATLAS_05_EAGLE, "eagle_turn_000"},
        {(int)SlotGameAtlasIndex.SLOG_GAME_ATLAS_06_WIZARDANIMNORMAL, "wizard_animNormal_00"},
        {(int)SlotGameAtlasIndex.SLOG_GAME_ATLAS_07_WIZARDTURN, "wizard_turn_000"},
        {(int)SlotGameAtlasIndex.SLOG_GAME_ATLAS_08_SUNANIMNORMAL, "sunanimNormal_000"},
        {(int)SlotGameAtlasIndex.SLOG_GAME_ATLAS_09_SUNTURN, "sunturn_000"},
        {(int)SlotGameAtlasIndex.SLOG_GAME_ATLAS_10_BONUS, "Bonus_Trun_00"},
        {(int)SlotGameAtlasIndex.SLOG_GAME_ATLAS_11_FREE_SPINS, "FreeSpins_Trun_00"},
        {(int)SlotGameAtlasIndex.SLOG_GAME_ATLAS_12_EAGLEANIM_NORMAL, "eagle_animNormal_00"}
	};

    // 輪帶
    public static List<List<int>> FakeWheel = new List<List<int>>(){
			new List<int>(){0, 1, 2, 5, 4, 1, 0, 1, 3, 4, 2, 1, 5, 4, 2, 0, 1, 2, 5, 3, 1, 4, 5, 2, 1, 4, 1},
			new List<int>(){1, 2, 5, 0, 5, 1, 3, 1, 0, 4, 5, 3, 1, 4, 2, 1, 4, 2, 3, 5},
			new List<int>(){2, 0, 1, 3, 5, 4, 1, 3, 1, 5, 3, 1, 5, 1, 4},
			new List<int>(){0, 5, 4, 3, 0, 2, 5, 1, 4, 5, 2, 0, 2, 1},
			new List<int>(){4, 5, 2, 3, 2, 1, 4, 5, 0, 1, 2, 3, 5, 1, 2, 5, 4},
			new List<int>(){2, 0, 1, 4, 2, 1, 4, 2, 1, 5, 4, 2, 0, 1, 5, 4},
			new List<int>(){5, 0, 2, 5, 5, 4, 7, 3, 1, 6, 7, 2, 2, 1, 4, 6, 6, 2, 0, 1, 2, 3, 7, 0, 5, 4, 6, 3, 2, 1, 4, 5, 0, 1, 4, 6, 3, 5, 7, 0, 4, 1, 2, 5}
	};

    // FreeSPIN的輪帶
    public static List<List<int>> ScatterFakeWheel = new List<List<int>>
    {
        new List<int>
        {
            // All three scatter strips hold 29 values, while the seven FakeWheel strips hold 27,
            // 20, 15, 14, 17, 16 and 44. A position valid for one strip may therefore be out of
            // range for another, and must be bounded by that strip's own Count.
            0, 1, 1, 0, 1, 0, 1, 1, 1, 1, 0, 1, 0, 1, 0, 0, 1, 0, 
            1, 1, 1, 0, 1, 0, 1, 0, 1, 0, 1
        },
        new List<int>
        {
            0, 1, 0, 0, 1, 0, 1, 1, 0, 1, 1, 0, 1, 0, 1, 1, 1, 1, 
            0, 1, 1, 0, 1, 0, 1, 0, 1, 0, 1
        },
        new List<int>
        {
            0, 1, 0, 1, 1, 1, 0, 1, 1, 0, 1, 0, 1, 0, 1, 0, 1, 0, 
            1, 0, 1, 1, 0, 1, 1, 0, 1, 0, 1
        }
    };

    /// <summary>
    /// Start and Update are empty, so attaching this component adds no behaviour.
    /// </summary>
    void Start () {
    }

    /// <summary>
    /// Unity still calls this empty Update every frame while the component is enabled.
    /// </summary>
    void Update () {
    }

}
