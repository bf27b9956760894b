// Stand-in for the company's DebugConsole (an in-game log window): it prints to stdout, which is Unity's log too, so
// a line that Unity's log has just printed (a caller logging to both) is not printed again.
using UnityEngine;

public class DebugConsole
{
	public enum MessageType { OUTPUT, INPUT, WARNING }

	public static void Log(object message) { Print("" + message); }
	public static void Log(object message, Color color) { Print("" + message); }
	public static void Log(object message, MessageType messageType) { Print("" + message); }
	public static void LogWarning(object message) { Print("Warning: " + message); }
	public static void LogError(object message) { Print("Error: " + message); }

	static void Print(string line)
	{
		if (line != Debug.lastLine) Debug.Log(line);
		Debug.lastLine = null;
	}
}
