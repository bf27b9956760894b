using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A main group (one main script): its groups with their start delays, in the order of the child groups.
/// </summary>
public class MainGroupDefine : MonoBehaviour
{
	[System.Serializable]
	public class sGroupDelay
	{
		public string GroupName;
		public float GroupDelayTime;
	}

	public int FishCount;
	// Fish types of the main group, offered by the target list
	public List<int> FishKind = new List<int>();
	public List<sGroupDelay> GroupDelayTime = new List<sGroupDelay>();
}
