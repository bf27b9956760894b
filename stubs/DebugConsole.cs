// Stand-in for the company's DebugConsole (an in-game log window): it prints to stdout.
using UnityEngine;

public class DebugConsole
{
	public enum MessageType { OUTPUT, INPUT, WARNING }

	public static void Log(object message) { Debug.Log(message); }
	public static void Log(object message, Color color) { Debug.Log(message); }
	public static void Log(object message, MessageType messageType) { Debug.Log(message); }
	public static void LogWarning(object message) { Debug.LogWarning(message); }
	public static void LogError(object message) { Debug.LogError(message); }
}
