// Stand-in for the company's igamingslib.GameErrorCode: the texts of the error codes (invented codes, English texts).
using System.Collections.Generic;

namespace igamingslib
{
	public class GameErrorCode
	{
		public const int JOINGAME_MONEY_IS_BELOW_MINIMUM = 1001;
		public const int JOINGAME_MONEY_IS_ABOVE_MAXIMUM = 1002;

		public static GameErrorCode instance = new GameErrorCode();

		private readonly Dictionary<int, string> m_msgs = new Dictionary<int, string>
		{
			{ JOINGAME_MONEY_IS_BELOW_MINIMUM, "Your balance is below this game's minimum." },
			{ JOINGAME_MONEY_IS_ABOVE_MAXIMUM, "Your balance is above this game's maximum." },
		};

		public string GetMsg(int code)
		{
			string msg;
			return m_msgs.TryGetValue(code, out msg) ? msg : "Error " + code;
		}
	}
}
