using Gt2.Common;


/// <summary>
/// Routes outgoing commands either to the server send function or, in local mode, to a local
/// handler. Fake replies are delivered after a delay.
/// </summary>
public class iG_cmdSender
{
	public delegate void cbFunc(Command cmd);

	private static iG_cmdSender m_Instance = new iG_cmdSender();
	public static iG_cmdSender Instance {
		get {return m_Instance;}
	}
	
	private bool	m_bUseLocal;
	private cbFunc	m_recvFunc;
	private cbFunc	m_connectSendFunc;
	private cbFunc	m_localSendFunc;

	//---------------------------

	public bool isLocalMode{ get{return m_bUseLocal;} }

	public iG_cmdSender()
	{
		// The static instance is still null while its own initializer runs, so local mode is
		// decided here (and again by Release), from whether a ClientNetwork instance exists.
		if(m_Instance==null)
		{
			m_bUseLocal = !ClientNetwork.IsInstanceExist();
		}
	}

	public void setSendFunc(cbFunc connectFunc, cbFunc localFunc = null){
		m_connectSendFunc = connectFunc;
		m_localSendFunc = localFunc;
	}
	
	public void setSendConnectFunc(cbFunc connectFunc){
		m_connectSendFunc = connectFunc;
	}
	
	public void setSendLocalFunc(cbFunc localFunc){
		m_localSendFunc = localFunc;
	}
	
	public void setRecvFunc(cbFunc recvFunc){
		m_recvFunc = recvFunc;
	}
	
	public void SendToServerCommand(Command cmd){
		// In local mode with no local function set, the command is dropped without any log.
		if(m_bUseLocal){
			if(m_localSendFunc != null){
				cmd.ResetContentPosition();
				sendToFakeServer(cmd);
			}
		}else{
			if(m_connectSendFunc != null){
				m_connectSendFunc(cmd);
			}else{
				DebugConsole.LogError("iG_cmdSender：請先設定送出封包的Function!");
			}
		}
	}

	public void SendToClientCommand(Command cmd){
		if(m_recvFunc != null){
			// Delivers the reply 0.1 s later through iG_AfterCall. When no receiver is set, the
			// reply is dropped.
			iG_AfterCall.Instance.call(0.1f, sendFakeDataToClient, cmd);
		}
	}
	
	public void Release(){
		// Local mode is decided again as the constructor does, so it holds while no ClientNetwork exists.
		m_bUseLocal = !ClientNetwork.IsInstanceExist();
		m_recvFunc = null;
		m_connectSendFunc = null;
		m_localSendFunc = null;
	}

	//模擬直接送出封包到Server
	private void sendToFakeServer(Command cmd){
		m_localSendFunc(cmd);
	}

	//模擬傳正確資料回Client
	private void sendFakeDataToClient(object data){
		Command cmd = data as Command;
		// Rewinds the read position so the receiver parses the command from its start. A receiver
		// released or cleared during the delay drops the reply.
		cmd.ResetContentPosition();
		if(m_recvFunc != null){
			m_recvFunc(cmd);
		}
	}
	
}
