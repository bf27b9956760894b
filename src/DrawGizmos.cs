using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One fish line, on the line's "Node0". The fish of m_FishID set off one after another, m_fInterval seconds
/// apart, m_DelayTime after the line starts, and swim the path Node0, Node1, ... at m_BaseSpeed; with the
/// Curve speed kind m_FishMoveSpeed maps the share of the swim time to the share of the path.
/// </summary>
public class DrawGizmos : MonoBehaviour
{
	public enum eFishKind
	{
		Error		= -1,
		Normal		= 0,
		Catch_Fish	= 1,
		Flash_Fish	= 2,
		Wind_Fish	= 3,
		Bomb_Crab	= 4,
	}

	public enum eSpeedKind
	{
		Constant	= 0,
		Curve		= 1,
	}

	public struct sFishData
	{
		public int ID;
		public int Index;
		public int SerialID;
		public Vector3 Position;
		public Vector3 NextPosition;
	}

	public int[] m_FishID = new int[0];
	public eFishKind m_FishKind;
	// On a Flash_Fish line only the fish at this index is the flash fish
	public int m_FishKindIndex;
	public int m_LineID;
	public float m_DelayTime;
	public float m_BaseSpeed = 100f;
	public float m_fInterval = 1f;
	public eSpeedKind m_SpeedKind;
	public AnimationCurve m_FishMoveSpeed = new AnimationCurve(new Keyframe(0f, 0f, 1f, 1f), new Keyframe(1f, 1f, 1f, 1f));

	[HideInInspector] public int GroupOrder;
	[HideInInspector] public int ParentGroupID;
	[HideInInspector] public int m_LineOrder;
	[HideInInspector] public float m_fEndTime;
	// Serial ID of each fish
	[HideInInspector] public int[] m_FishCount = new int[0];

	private readonly float DEF_NEXT_TIME = 0.1f;

	private float m_fStartTime;
	private bool[] m_bDead = new bool[0];
	private List<Vector3> m_vecNode;
	private float m_fLength;
	// Path point by 1/100 s of swim time, shared by the lines of one LineID
	private Dictionary<int, Vector3> m_dicPos = new Dictionary<int, Vector3>();

	public void AccessInitial()
	{
		m_vecNode = GetNodePositionList();
		m_fLength = _length(m_vecNode);
		m_FishCount = new int[m_FishID.Length];
		m_bDead = new bool[m_FishID.Length];
		m_fEndTime = VirtualPlay();
	}

	/// <summary>
	/// Starts the line at startTime of the main script, numbering its fish from firstSerial; returns how many
	/// serial IDs it took.
	/// </summary>
	public int SetStart(int firstSerial, float startTime)
	{
		m_fStartTime = startTime;
		for (int i = 0; i < m_FishID.Length; i++)
		{
			m_FishCount[i] = firstSerial + i;
			m_bDead[i] = false;
		}
		return m_FishID.Length;
	}

	public List<sFishData> GetFishData(float fTime, bool bNowPos)
	{
		List<sFishData> list = new List<sFishData>();
		float swimTime = m_fLength / m_BaseSpeed;
		for (int i = 0; i < m_FishID.Length; i++)
		{
			float t = fTime - GetLineTotalDelay() - i * m_fInterval;
			if (m_bDead[i] || t < 0 || t > swimTime)
				continue;
			float share = t / swimTime;
			if (m_SpeedKind == eSpeedKind.Curve)
				share = m_FishMoveSpeed.Evaluate(share);
			int key = Mathf.RoundToInt(t * 100);
			Vector3 pos;
			if (!m_dicPos.TryGetValue(key, out pos))
				m_dicPos[key] = pos = _point(share * m_fLength);
			sFishData data = new sFishData();
			data.ID = m_FishID[i];
			data.Index = i;
			data.SerialID = m_FishCount[i];
			data.Position = GetBaseLinePosition() + pos;
			data.NextPosition = GetBaseLinePosition() + _point(share * m_fLength + m_BaseSpeed * DEF_NEXT_TIME);
			list.Add(data);
		}
		return list;
	}

	/// <summary>
	/// The line's whole run: its delay, the fish after the first, and one fish's swim.
	/// </summary>
	public float VirtualPlay()
	{
		return m_DelayTime + (m_FishID.Length - 1) * m_fInterval + _length(GetNodePositionList()) / m_BaseSpeed;
	}

	public bool SetFishDeath(int SerialID)
	{
		int index = CheckIDCount(SerialID);
		if (index == -1)
			return false;
		m_bDead[index] = true;
		return true;
	}

	/// <summary>
	/// Kills the fish at index when it is of type fishID; returns its serial ID, or -1.
	/// </summary>
	public int SetFishDeath(int fishID, int index)
	{
		if (index < 0 || index >= m_FishID.Length || m_FishID[index] != fishID)
			return -1;
		m_bDead[index] = true;
		return m_FishCount[index];
	}

	public int CheckIDCount(int SerialID)
	{
		return System.Array.IndexOf(m_FishCount, SerialID);
	}

	public Vector3 GetBaseLinePosition()
	{
		return transform.parent.localPosition;
	}

	public List<Vector3> GetNodePositionList()
	{
		List<Vector3> nodes = new List<Vector3>();
		for (Transform tf = transform; tf != null; tf = transform.parent.FindChild("Node" + nodes.Count))
			nodes.Add(tf.localPosition);
		return nodes;
	}

	/// <summary>
	/// When the first fish sets off, in main script time.
	/// </summary>
	public float GetLineTotalDelay()
	{
		return m_fStartTime + m_DelayTime;
	}

	public Dictionary<int, Vector3> GetPosDic()
	{
		return m_dicPos;
	}

	public void SetPosDic(Dictionary<int, Vector3> dic)
	{
		m_dicPos = dic;
	}

	private float _length(List<Vector3> nodes)
	{
		float len = 0;
		for (int i = 1; i < nodes.Count; i++)
			len += Vector3.Distance(nodes[i - 1], nodes[i]);
		return len;
	}

	// The point at distance d along the path; past its end the last leg goes on.
	private Vector3 _point(float d)
	{
		int i = 1;
		for (; i < m_vecNode.Count - 1; i++)
		{
			float leg = Vector3.Distance(m_vecNode[i - 1], m_vecNode[i]);
			if (d <= leg)
				break;
			d -= leg;
		}
		return m_vecNode[i - 1] + (m_vecNode[i] - m_vecNode[i - 1]).normalized * d;
	}
}
