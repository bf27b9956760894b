using Gt2.Common;

namespace DraraLio
{
	/// <summary>
	/// The game's client on the lobby's connection: the server's commands go to the app.
	/// </summary>
	class MG_GameClient : GameClient
	{
		public override void OnCommand(Command cmd)
		{
			MG_GameApp.instance.OnCommand(cmd);
		}
	}
}
