namespace Monkey3D
{
/// <summary>
/// Monkey3D protocol values.
/// </summary>
public class Monkey3D_Protocol
{
    /// <summary>
    /// The client's state in the round.
    /// </summary>
    public enum EM_GAME_STATE
    {
        EM_GAME_STATE_IDLE,
        EM_GAME_STATE_BETTING,
        EM_GAME_STATE_DRAWING,
        EM_GAME_STATE_SCORE,
        EM_GAME_STATE_EXCEPTION,
    }

    /// <summary>
    /// Why joining the room failed.
    /// </summary>
    public enum EM_PLAYER_JOINROOM_ERROR
    {
        PLAYER_JOINROOM_SUCCESS = 0,
        PLAYER_JOINROOM_ERR_ROOMID = 1,
        PLAYER_JOINROOM_ROOM_IS_FULL = 2,
        PLAYER_JOINROOM_ALREADY_IN_ROOM = 3,
        PLAYER_JOINROOM_ALL_ROOM_IS_FULL = 4,
        PLAYER_JOINROOM_CLIENT_VERSION_INVALID = 5,
    }

    /// <summary>
    /// When a bet is sent: while betting, or the final bet of the round.
    /// </summary>
    public enum EM_BET_STATE
    {
        EM_BET_STATE_IDLE = 1,
        EM_BET_STATE_ROUND_END = 2,
    }

    /// <summary>
    /// The bet reply's code (constants: the receiver switches on an sbyte).
    /// </summary>
    public class EM_BET_REQ_ERROR_CODE
    {
        public const sbyte EM_BET_SUCCESS = 0;
        public const sbyte EM_BET_ERROR_GAME_NORUN = 1;     // betting time is over
        public const sbyte EM_BET_ERROR_RESULTING = 2;      // the game server has no paytable yet
    }

    /// <summary>
    /// The enemy of the battle (constants: the drawing carries them as sbytes).
    /// </summary>
    public class EM_POKER
    {
        public const sbyte GOD = 0;
        public const sbyte DRAGON = 1;
        public const sbyte PRINCESS = 2;
        public const sbyte SPIDER = 3;
    }

    /// <summary>
    /// Cheat keys: 0..17 force the prize type, 18..21 the enemy that wins the battle.
    /// </summary>
    public enum MONKEY3D_ME_CHEAT
    {
        NOMRAL, SEVENTYTWO_TRANSFORMRTION, FUN_GODS, DOUBLE, THREE, FOUR, FOR_FAIRY_SCATTERING, CROSSWISE, FOR_BIG_SKY_KING,
        ALL_COW_DEVIL, ALL_WUJING, ALL_EIGHT, ALL_MONKEY, ALL_RED, ALL_GREEN, ALL_YELLOW, IN_ALL, CONTINUE_JACKPOT,
        LOSE2DOG, LOSE2KING, LOSE2GIRL, LOSE2SPIDER,
    }
}
}
