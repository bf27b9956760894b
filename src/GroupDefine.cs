using UnityEngine;

/// <summary>
/// A fish group: the lines under it, and how the main group repeats it.
/// </summary>
public class GroupDefine : MonoBehaviour
{
	// Line names in play order; empty means the children tagged EditorOnly, in child order
	public string[] FishNameList = new string[0];
	[HideInInspector]
	public int OrderID;
	public bool m_Loop;
	public int m_LoopCount;
	public int m_LoopIntervalTime;
	public DrawGizmos.eFishKind m_Kind;
	public int m_Scene;
	public int m_GroupFishCount;
}
