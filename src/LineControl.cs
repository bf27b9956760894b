using UnityEngine;

/// <summary>
/// Marks one fish line of a group. Its child "Node0" holds the line's DrawGizmos, and the children "Node1",
/// "Node2", ... are the further nodes of the path.
/// </summary>
public class LineControl : MonoBehaviour
{
}
