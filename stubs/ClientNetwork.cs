// Stand-in for the company's ClientNetwork (the socket connection to the game servers). The host creates the
// instance before anything touches iG_cmdSender; with none, the themes that have a local server run locally.
public class ClientNetwork
{
	private static ClientNetwork s_instance;

	public static ClientNetwork Instance { get { return s_instance; } }
	public static bool IsInstanceExist() { return s_instance != null; }
	public static void CreateInstance() { s_instance = new ClientNetwork(); }
}
