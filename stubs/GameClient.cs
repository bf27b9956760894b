// Stand-in for the company's game-client base class (the lobby's side of a theme's client) and its user record.
// A theme's client derives from GameClient, handles the server's commands in OnCommand and sends with SendCommand
// (hand it to iG_cmdSender: setSendConnectFunc(client.SendCommand)).
using Gt2.Common;
using UnityEngine;

public class UserClient
{
	public int money;
}

public abstract class GameClient
{
	public delegate void delegateDef();
	public delegate void dgMoneyChange(int money);
	public delegate void dgMoneyAdd(int money, int addMoney);
	public delegate void dgExitThemeCB();

	public UserClient m_userClient = new UserClient();
	public int m_iGameId;
	public string m_szGameName;

	public delegateDef delegateJoinOK;
	public dgMoneyChange dgOnMoneyChange;
	public dgMoneyAdd dgOnMoneyAdded;
	public dgMoneyAdd dgOnLiveMoneyAdded;
	public delegateDef dgOnReconnectNotify;
	public dgExitThemeCB m_dgExitThemeCB;

	/// <summary>A command from the theme's server.</summary>
	public abstract void OnCommand(Command cmd);

	/// <summary>The lobby join is done: the user's money is set.</summary>
	public virtual void OnJoin()
	{
		if (delegateJoinOK != null) delegateJoinOK();
	}

	public void SendCommand(Command cmd)
	{
		ClientNetwork.Instance.Send(this, cmd);
	}

	/// <summary>The server changed the user's money.</summary>
	internal void OnMoneyChange(int money)
	{
		m_userClient.money = money;
		if (dgOnMoneyChange != null) dgOnMoneyChange(money);
	}

	/// <summary>Leaves the theme's server; the theme's exit callback runs.</summary>
	public void Leave()
	{
		ClientNetwork.Instance.Leave(this);
		if (m_dgExitThemeCB != null) m_dgExitThemeCB();
	}

	/// <summary>Back to the lobby's game selection: here the run ends.</summary>
	public void OnReturnSelectGame()
	{
		Debug.Log(m_szGameName + ": return to game selection");
		Application.Quit();
	}

	/// <summary>The theme is loaded: the lobby hides its loading bar.</summary>
	public void SetLoadingBarReady()
	{
		Debug.Log(m_szGameName + ": loading bar ready");
	}
}
