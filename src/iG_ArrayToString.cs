using System.Collections.Generic;

/// <summary>
/// Writes a list as "[a, b, c]" for the logs.
/// </summary>
public class iG_ArrayToString
{
	public static string toString<T>(List<T> list)
	{
		return (list == null) ? "null" : "[" + string.Join(", ", list) + "]";
	}
}
