/// <summary>
/// Numeric codes for the messages exchanged with the client, plus result codes written as Int32 at
/// the start of replies. G2U names replies and U2G names requests, and the two sets reuse numbers,
/// such as 20 for both the shoot request and the shoot reply. Every code fits in a byte, the type
/// that Command construction casts to.
/// </summary>
public class OK2_Protocol {
	public const int	OCEANKING2_G2U_JOIN_LOBBY_COMPLETE		= 0;
	public const int	OCEANKING2_G2U_GAME_INFO_ACK			= 1;
	
	
	public const int	OCEANKING2_G2U_PLAYER_UPDATE			= 10;
	public const int	OCEANKING2_G2U_SCRIPT_UPDATE			= 11;
	public const int	OCEANKING2_G2U_BULLET_UPDATE			= 12;
	public const int 	OCEANKING2_G2U_BLAST_UPDATE				= 13;
	
	
	public const int	OCEANKING2_G2U_SHOOT_ACK				= 20;
	public const int	OCEANKING2_G2U_CHARGE_FAILED			= 21;
	
	public const int	OCEANKING2_G2U_BLAST_ACK				= 30;
	
	public const int	OCEANKING2_G2U_CHEAT_ACK				= 100;
	
	public const int	OCEANKING2_U2G_GAME_INFO_REQ			= 1;
	
	public const int	OCEANKING2_U2G_SHOOT_REQ				= 20;
	
	public const int	OCEANKING2_U2G_BLAST_REQ				= 30;
	public const int	OCEANKING2_U2G_CHEAT_REQ				= 100;
	
	// 進入房間失敗原因
	public enum EM_JOIN_ERROR
	{
		PLAYER_JOINROOM_SUCCESS					= 0,
		PLAYER_JOINROOM_ERR_ROOMID				= 1,
		PLAYER_JOINROOM_ROOM_IS_FULL			= 2,
		PLAYER_JOINROOM_ALREADY_IN_ROOM			= 3,
		PLAYER_JOINROOM_ALL_ROOM_IS_FULL		= 4,
		PLAYER_JOINROOM_CLIENT_VERSION_INVALID	= 5,
	}
	
	// 下注時可能的失敗原因
	public enum EM_BET_ERROR
	{
		BET_RESULT_SUCCESS						= 0,
		BET_RESULT_NOMONEY						= 1,
		BET_RESULT_TOTAL_BET_LIMIT				= 2,
		BET_RESULT_GATE_LIMIT					= 3,
		BET_RESULT_NO_BET						= 4,
	}
}
