using Gt2.Common;

namespace SeasonsGreetings {
    /// <summary>
    /// The game's client on the lobby's connection: the server's commands go to the app.
    /// </summary>
    class SG_GameClient : GameClient {
        public override void OnCommand(Command cmd) {
            SG_GameApp.instance.OnCommand(cmd);
        }
    }
}
