// Stand-in for the company's ClientNetwork (the socket connection to the game servers), in-process. The host
// creates the instance with the theme's server stand-in before anything touches iG_cmdSender; with none, the
// themes that have a local server run locally. A registered client's commands go to the server at once; what the
// server sends back reaches the client at the end of the next frame, as from a socket.
using System;
using System.Collections.Generic;
using Gt2.Common;
using UnityEngine;

public class ClientNetwork
{
	private static ClientNetwork s_instance;

	public static ClientNetwork Instance { get { return s_instance; } }
	public static bool IsInstanceExist() { return s_instance != null; }

	/// <summary>The host's entry: the connection, joined to the theme's server stand-in.</summary>
	public static ClientNetwork CreateInstance(SlotServer server)
	{
		s_instance = new ClientNetwork();
		s_instance.m_server = server;
		server.m_network = s_instance;
		Host.FrameEnded += s_instance.Deliver;
		return s_instance;
	}

	private SlotServer m_server;
	private GameClient m_client;
	private List<Action> m_ready = new List<Action>();
	private List<Action> m_pending = new List<Action>();

	public SlotServer Server { get { return m_server; } }
	public GameClient Client { get { return m_client; } }

	/// <summary>Joins the client to the server: the client gets the user's money and its join callback, then the
	/// server sends its join data.</summary>
	public void RegistGameClient(GameClient client, int gameId, string name)
	{
		m_client = client;
		client.m_iGameId = gameId;
		client.m_szGameName = name;
		Post(() =>
		{
			client.m_userClient.money = m_server.m_iMoney;
			client.OnJoin();
			m_server.OnJoin();
		});
	}

	internal void Send(GameClient client, Command cmd)
	{
		if (client != m_client) return;
		cmd.ResetContentPosition();
		m_server.OnCommand(cmd);
	}

	internal void Leave(GameClient client)
	{
		if (client == m_client) m_client = null;
	}

	/// <summary>Queues server-side work for the client; it runs at the end of the next frame.</summary>
	internal void Post(Action action) { m_pending.Add(action); }

	private void Deliver()
	{
		List<Action> ready = m_ready;
		m_ready = m_pending;
		m_pending = new List<Action>();
		// As a Unity message would be, an exception in a handler is logged and the delivery goes on.
		foreach (Action action in ready)
		{
			try { action(); }
			catch (Exception e) { Debug.LogException(e); }
		}
	}
}
