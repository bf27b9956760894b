/*
 * Schedules groups of fish paths on a timeline, reports every fish's position at a given time, and
 * exports path and group tables as XML. LoadMainGroup and LoadGroup read the name-to-ID tables
 * from Resources; SetMainGroup or SetSchedule then clone group prefabs under the UI camera,
 * AddGroupLines registers each path's DrawGizmos in LineListScript, and SetPlay starts it and
 * files its index into time buckets. GetFish reads the bucket for the query time and flattens its
 * fish into sFishStatus records. SaveGroup writes the group table and chains the line and server
 * exports; Clear tears the schedule down.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

//魚製作系統
public class ControlManager : MonoBehaviour
{
    /// <summary>
    /// Frames counted since m_fBefTime; Update divides this by the elapsed real time to get m_fFps
    /// and then resets it to 0.
    /// </summary>
    int m_iFrames;
    [HideInInspector]
    public float m_fFps;
    float m_fBefTime;
    /// <summary>
    /// Seconds of real time between fps samples: Update recomputes m_fFps only once more than this
    /// has passed since the last sample.
    /// </summary>
    readonly float DEF_FPS_UPDATE_INTERVAL = 0.5F; 
    /// <summary>
    /// When set, LoadMainGroup loads and schedules main group ID 1 straight away.
    /// </summary>
    public bool m_IsEdit = false;
    /// <summary>
    /// Each _saveFps call appends the current fps value to this string with no separator; Clear
    /// empties it.
    /// </summary>
    string m_szFpsSave = "";
    /// <summary>
    /// Start overwrites this with the "Camera" child of "UI Root", so an inspector value does not
    /// survive; every cloned group and the main group are parented under it.
    /// </summary>
    public GameObject m_UI_Camera;
    /// <summary>
    /// Set by SetMainGroup; GetFishCount and GetMainGroupFishKind read it, so they need
    /// SetMainGroup to have found a definition first.
    /// </summary>
    MainGroupDefine m_MainGroupDef;
    [HideInInspector]
    public GameObject m_MainGroup;
    /// <summary>
    /// Group clones in scheduling order; a clone's index here is its OrderID, which its lines carry
    /// as GroupOrder.
    /// </summary>
    List<GameObject> m_GroupList = new List<GameObject>();
    /// <summary>
    /// Every registered path, in registration order. The time buckets store indices into this list,
    /// so entries must not be removed or reordered while buckets hold them; Clear empties both
    /// together.
    /// </summary>
    public List<DrawGizmos> LineListScript = new List<DrawGizmos>();
    /// <summary>
    /// Group table loaded from GroupTable.xml: each row is a prefab name under Resources/Prefab
    /// plus its numeric ID.
    /// </summary>
    public List<sGroupID> mGroupNameList = new List<sGroupID>();
    /// <summary>
    /// Main-group table loaded from MainGroupTable.xml, including each main group's total play
    /// time.
    /// </summary>
    public List<sGroupID> mMainGroupNameList = new List<sGroupID>();
    /// <summary>
    /// Fish of the last path read by GetFish; GetFishSmallOdds and GetFishBigOdds sum over this
    /// list, so they see only that path's fish from the most recent GetFish call.
    /// </summary>
    public List<DrawGizmos.sFishData> m_Data = new List<DrawGizmos.sFishData>();
    /// <summary>
    /// The bucket GetFish used last; it refers to one of the lists in m_LineList rather than
    /// holding its own copy.
    /// </summary>
    List<int> m_NowBucket = new List<int>();
    //設置切割細緻性
    int m_CutPart = 10;
    /// <summary>
    /// Bucket width in seconds, set in Awake as 400 / m_CutPart; with 10 buckets it is 40, so
    /// bucket i covers 40*i to 40*(i+1).
    /// </summary>
    int m_iInterval;
    /// <summary>
    /// One list of LineListScript indices per bucket; SetPlay adds a path to every bucket its play
    /// time overlaps.
    /// </summary>
    List<List<int>> m_LineList = new List<List<int>>();
    /// <summary>
    /// First path seen for each m_LineID; later paths with the same ID receive their position
    /// dictionary from it in FindInDictionary.
    /// </summary>
    Dictionary<int, DrawGizmos> m_FirstLineByID = new Dictionary<int, DrawGizmos>();
    float m_CountTime;

    /// <summary>
    /// Next fish ID to hand out. Being static, it is shared by every instance of this component;
    /// SetPlay advances it and Clear resets it to 0.
    /// </summary>
    static int m_FishIdCount = 0;
    /// <summary>
    /// Set to true at the end of every LoadGroup call, whether or not the table was read.
    /// </summary>
    [HideInInspector]
    public bool m_bStart = false;
    sFishStatus[] m_TestFishArray = new sFishStatus[500];
    GameObject[] m_FishObjectPool = new GameObject[5000];
    string mapName = "test";
    /// <summary>
    /// Total time of the selected main group from the main-group table; SetMainGroup sets it and
    /// looping groups repeat only until this time.
    /// </summary>
    float m_fTotalTime = 0;
    int TotalSmallOdds = 0;
    int TotalBigOdds = 0;
    /// <summary>
    /// Let only the first fish with ID 22 in one odds pass add its value; each pass clears the flag
    /// when it ends.
    /// </summary>
    bool SmallFireDragon = false;
    bool BigFireDragon = false;
    string path;

    /// <summary>
    /// One fish's state as returned by GetFish; an entry with SerialID -1 marks the end of the
    /// filled part of the array.
    /// </summary>
    [Serializable]
    public struct sFishStatus
    {
        /// <summary>
        /// Order of the fish's group clone in m_GroupList.
        /// </summary>
        public int GroupOder;
        public int GroupID;
        public int LineID;
        /// <summary>
        /// The path's kind cast to int, except that on Flash_Fish paths only the fish at
        /// m_FishKindIndex keeps that kind.
        /// </summary>
        public int FishKind;
        public int ID;
        /// <summary>
        /// Taken from the path's m_FishCount at the fish's index; SetFishDeath and GetLineData
        /// match fish by this value.
        /// </summary>
        public int SerialID;
        public Vector3 Position;
        public Vector3 NextPosition;
    }
    /// <summary>
    /// Builds the buckets before anything schedules, since SetPlay and GetFish index m_LineList and
    /// compare against m_iInterval.
    /// </summary>
    private void Awake()
    {
        for (int i = 0; i < m_CutPart; i++)
            m_LineList.Add(new List<int>());
        // Integer division: with m_CutPart 10 this gives 40, so the buckets span 0 to 400 seconds
        // of schedule time.
        m_iInterval = 400 / m_CutPart;

    }
    /// <summary>
    /// Starts the fps clock, binds m_UI_Camera and loads the tables. The release-version flag only
    /// disables the component, which stops Update; LoadMainGroup below still runs.
    /// </summary>
    private void Start()
    {
        m_fBefTime = Time.realtimeSinceStartup;
        GameObject obj =  GameObject.Find("UI Root");
        // Throws if no object named "UI Root" exists or it has no "Camera" child, and then the
        // tables are not loaded.
        m_UI_Camera = obj.transform.FindChild("Camera").gameObject;
        GameObject group = m_UI_Camera.transform.FindChild("MainGroup").gameObject;

        if (igamingslib.VersionEx.IS_RELEASE_VERSION)
            enabled = false;
        LoadMainGroup();
    }
    /// <summary>
    /// Row of a group or main-group table: NameTable is the prefab name loaded from
    /// Resources/Prefab, nID its ID, and TotalTime is filled only for main groups.
    /// </summary>
    public struct sGroupID
    {
        public string NameTable;
        public int nID;
        public float TotalTime;
    };
    /// <summary>
    /// Repeats a looping group: from stTime it clones and starts the group every interval seconds
    /// while the time is below endTime and count has not dropped below zero. Example: stTime 10,
    /// interval 30, endTime 100 and count 5 give plays at 10, 40 and 70. Each repeat is a fresh
    /// clone with its own group order, so its lines are registered separately.
    /// </summary>
    void _setScript(GroupDefine Group, int index, int count, int interval, float stTime, float endTime = 360)
    {
        for (float fTime = stTime; fTime < endTime; fTime += interval)
        {
            if (count >= 0)
            {
                // SetScheduleInUnity must run first, because SetPlay finds the lines to start by
                // the group order it returns.
                SetPlay(SetScheduleInUnity(index, Group), fTime);
                count--;
            }
        }
    }

    /// <summary>
    /// Registers the DrawGizmos path of every line in the group at position groupOrder of
    /// m_GroupList. It returns groupOrder, or -1 when that position does not exist.
    /// </summary>
    int AddGroupLines(int groupOrder)
    {
        // The loop only checks that groupOrder is a valid position; the body runs for that one
        // position.
        for (int i = 0; i < m_GroupList.Count; i++)
        {
            if (i == groupOrder)
            {
                GameObject moveGroup = m_GroupList[i];
                int nGroupID = -1;
                // Without a break the last table row with this name wins; nGroupID stays -1 when
                // the group table holds no such name, for example before LoadGroup has filled it.
                for (int j = 0; j < mGroupNameList.Count; j++)
                {
                    if (mGroupNameList[j].NameTable == moveGroup.name)
                    {
                        nGroupID = mGroupNameList[j].nID;
                    }
                }
                GroupDefine groupDef = moveGroup.GetComponent<GroupDefine>();
                // Lines come from FishNameList when it has entries, which also fixes their
                // m_LineOrder; otherwise every child tagged EditorOnly counts as a line, in
                // hierarchy order.
                if (groupDef != null && groupDef.FishNameList != null && groupDef.FishNameList.Length != 0)
                {
                    for (int j = 0; j < groupDef.FishNameList.Length; j++)
                    {
                        GameObject lineObj = moveGroup.transform.FindChild(groupDef.FishNameList[j]).gameObject;
                        if (lineObj != null)
                        {
                            // Each line's path script sits on its child named Node0. AccessInitial
                            // runs before the order fields are set, and those fields are what
                            // SetPlay, SetFishDeathByOrder and GetDataIndex match on.
                            LineListScript.Add(lineObj.transform.FindChild("Node0").GetComponent<DrawGizmos>());
                            LineListScript[LineListScript.Count - 1].AccessInitial();
                            LineListScript[LineListScript.Count - 1].ParentGroupID = nGroupID;
                            LineListScript[LineListScript.Count - 1].m_LineOrder = j;
                            LineListScript[LineListScript.Count - 1].GroupOrder = groupOrder;
                        }
                    }
                }
                else
                {
                    int index = 0;
                    foreach (Transform tran in moveGroup.transform)
                    {
                        if (tran.CompareTag("EditorOnly"))
                        {
                            LineListScript.Add(tran.gameObject.transform.FindChild("Node0").GetComponent<DrawGizmos>());
                            LineListScript[LineListScript.Count - 1].AccessInitial();
                            LineListScript[LineListScript.Count - 1].ParentGroupID = nGroupID;
                            LineListScript[LineListScript.Count - 1].m_LineOrder = index;
                            LineListScript[LineListScript.Count - 1].GroupOrder = groupOrder;
                            ++index;
                        }
                    }
                }
                return groupOrder;
            }
        }
        return -1;
    }

    /// <summary>
    /// Logs the path count as a warning on every call.
    /// </summary>
    public int GetLineLength()
    {
        Debug.LogWarning("█ Line Count = " + LineListScript.Count);
        return LineListScript.Count;
    }

    /// <summary>
    /// Returns eFishKind.Error for an index outside LineListScript.
    /// </summary>
    public DrawGizmos.eFishKind GetLineKind(int index)
    {
        if (index >= 0 && index < LineListScript.Count)
            return LineListScript[index].m_FishKind;
        return DrawGizmos.eFishKind.Error;
    }

    /// <summary>
    /// The finish time comes from the path's VirtualPlay; -1 marks an index outside the list.
    /// </summary>
    public float GetLineFinishTime(int index)
    {
        if (index >= 0 && index < LineListScript.Count)
        {
            return LineListScript[index].VirtualPlay();
        }
        return -1;
    }

    /// <summary>
    /// Offers the serial ID to each path in registration order and stops at the first that accepts
    /// it; returns false when none does.
    /// </summary>
    public bool SetFishDeath(int SerialID)
    {
        for (int i = 0; i < LineListScript.Count; ++i)
        {
            if (LineListScript[i].SetFishDeath(SerialID))
                return true;
        }
        return false;
    }

    /// <summary>
    /// Targets the first path whose group order and line order both match and returns its
    /// SetFishDeath result; -1 when no path matches.
    /// </summary>
    public int SetFishDeathByOrder(int group, int line, int fishID, int index)
    {
        for (int i = 0; i < LineListScript.Count; ++i)
        {
            if (LineListScript[i].GroupOrder == group && LineListScript[i].m_LineOrder == line)
            {
                return LineListScript[i].SetFishDeath(fishID, index);
            }
        }
        return -1;
    }
    /// <summary>
    /// Where a fish lives: group ID, group order, line order within the group, and the index
    /// CheckIDCount returned.
    /// </summary>
    public struct DataIndex
    {
        public int nGroup;
        public int nGroupOrder;
        public int nLine;
        public int nIndex;
    }
    public DataIndex GetDataIndex(int fishIndex)
    {
        DataIndex fData = new DataIndex();
        for (int i = 0; i < LineListScript.Count; i++)
        {
            int index = LineListScript[i].CheckIDCount(fishIndex);
            if (index != -1)
            {
                fData.nGroup = LineListScript[i].ParentGroupID;
                fData.nLine = LineListScript[i].m_LineOrder;
                fData.nIndex = index;
                fData.nGroupOrder = LineListScript[i].GroupOrder;
                return fData;
            }
        }
        return fData;
    }
    /// <summary>
    /// Sums the small-bet odds of the fish in m_Data that lie inside the screen box and leaves the
    /// total in TotalSmallOdds. Example: three ID 0 fish and two ID 22 fish on screen give 2*3 +
    /// 300 = 306, because ID 22 counts only once per pass.
    /// </summary>
    public void GetFishSmallOdds(float fTime, bool bGetNowPos = true)
    {
        TotalSmallOdds = 0;
        {
            for (int j = 0; j < m_Data.Count; j++)
            {
                // The x test uses > on the left edge but <= on the right, so a fish exactly at
                // -568 is left out while one at 568 is counted; both y edges are included.
                if (m_Data[j].Position.x <= 568
                    && m_Data[j].Position.x > -568
                    && -320 <= m_Data[j].Position.y
                    && m_Data[j].Position.y <= 320)
                {
                    switch (m_Data[j].ID)
                    {
                        //1
                        case 0: TotalSmallOdds += 2; break;
                        //2
                        case 1: TotalSmallOdds += 3; break;
                        //3
                        case 2: TotalSmallOdds += 4; break;
                        //4
                        case 3: TotalSmallOdds += 5; break;
                        //5
                        case 4: TotalSmallOdds += 6; break;
                        //6
                        case 5: TotalSmallOdds += 7; break;
                        //7
                        case 6: TotalSmallOdds += 8; break;
                        //8
                        case 7: TotalSmallOdds += 9; break;
                        //9
                        case 8: TotalSmallOdds += 10; break;
                        //10
                        case 9: TotalSmallOdds += 12; break;
                        //11
                        case 10: TotalSmallOdds += 15; break;
                        //12
                        case 11: TotalSmallOdds += 18; break;
                        //13
                        case 12: TotalSmallOdds += 20; break;
                        //14(金魚)
                        case 13: TotalSmallOdds += 0; break;
                        //15(白金魚)
                        case 14: TotalSmallOdds += 0; break;
                        //16(木魚)
                        case 15: TotalSmallOdds += 0; break;
                        //17(金熊貓)
                        case 16: TotalSmallOdds += 15; break;
                        //18(白熊貓)
                        case 17: TotalSmallOdds += 15; break;
                        //19(木熊貓)
                        case 18: TotalSmallOdds += 15; break;
                        //20
                        case 19: TotalSmallOdds += 40; break;
                        //21
                        case 20: TotalSmallOdds += 65; break;
                        //22
                        case 21: TotalSmallOdds += 100; break;
                        //23
                        case 22:
                            // The flag stops a second ID 22 fish from adding its value again
                            // within this pass.
                            if (!SmallFireDragon)
                            {
                                SmallFireDragon = true;
                                TotalSmallOdds += 300;
                            }
                            break;
                        default: break;
                    }
                }
            }
        }
        // Cleared so the next call can count an ID 22 fish again.
        SmallFireDragon = false;
    }
    /// <summary>
    /// Same screen box and single pass over m_Data as GetFishSmallOdds, but with the big-bet
    /// values: IDs 16 to 18 add 40, 19 adds 65, 20 adds 130, 21 adds 350 and the first ID 22 adds
    /// 450. Example: one ID 21 and two ID 22 fish on screen give 350 + 450 = 800.
    /// </summary>
    public void GetFishBigOdds(float fTime, bool bGetNowPos = true)
    {
        TotalBigOdds = 0;
        {
            for (int j = 0; j < m_Data.Count; j++)
            {
                if (m_Data[j].Position.x <= 568
                    && m_Data[j].Position.x > -568
                    && -320 <= m_Data[j].Position.y
                    && m_Data[j].Position.y <= 320)
                {
                    switch (m_Data[j].ID)
                    {
                        //1
                        case 0: TotalBigOdds += 2; break;
                        //2
                        case 1: TotalBigOdds += 3; break;
                        //3
                        case 2: TotalBigOdds += 4; break;
                        //4
                        case 3: TotalBigOdds += 5; break;
                        //5
                        case 4: TotalBigOdds += 6; break;
                        //6
                        case 5: TotalBigOdds += 7; break;
                        //7
                        case 6: TotalBigOdds += 8; break;
                        //8
                        case 7: TotalBigOdds += 9; break;
                        //9
                        case 8: TotalBigOdds += 10; break;
                        //10
                        case 9: TotalBigOdds += 12; break;
                        //11
                        case 10: TotalBigOdds += 15; break;
                        //12
                        case 11: TotalBigOdds += 18; break;
                        //13
                        case 12: TotalBigOdds += 20; break;
                        //14(金魚)
                        case 13: TotalBigOdds += 0; break;
                        //15(白金魚)
                        case 14: TotalBigOdds += 0; break;
                        //16(木魚)
                        case 15: TotalBigOdds += 0; break;
                        //17(金熊貓)
                        case 16: TotalBigOdds += 40; break;
                        //18(白熊貓)
                        case 17: TotalBigOdds += 40; break;
                        //19(木熊貓)
                        case 18: TotalBigOdds += 40; break;
                        //20
                        case 19: TotalBigOdds += 65; break;
                        //21
                        case 20: TotalBigOdds += 130; break;
                        //22
                        case 21: TotalBigOdds += 350; break;
                        //23
                        case 22:
                            if (!BigFireDragon)
                            {
                                BigFireDragon = true;
                                TotalBigOdds += 450;
                            }
                            break;
                        default: break;
                    }
                }
            }
        }
        BigFireDragon = false;
    }

    /// <summary>
    /// Records the path at index as the first one for LineId; Dictionary.Add throws on a duplicate
    /// key, which FindInDictionary avoids by checking first.
    /// </summary>
    void CreateDictionary(int LineId, int index)
    {
        m_FirstLineByID.Add(LineId, LineListScript[index]);
    }

    /// <summary>
    /// Paths sharing an m_LineID share one position dictionary: the first one registered keeps its
    /// own, and each later one receives it through SetPosDic.
    /// </summary>
    void FindInDictionary(int index, int LineId)
    {
        if (m_FirstLineByID.ContainsKey(LineId))
        {
            LineListScript[index].SetPosDic(m_FirstLineByID[LineId].GetPosDic());
        }
        else
        {
            CreateDictionary(LineId, index);
        }
    }

    /// <summary>
    /// Fills array from index 0 with the fish of every path in the bucket for fTime and ends it
    /// with an entry whose SerialID is -1; callers must stop there, since slots after it can hold
    /// records from earlier calls. The array grows one slot at a time when full, so the caller's
    /// reference can change. Example: fTime 85 selects bucket 2, which covers 80 to 120.
    /// </summary>
    public void GetFish(ref sFishStatus[] array, float fTime)
    {
        int fishIndex = 0;
        for (int i = 0; i < m_CutPart; i++)
        {
            // The bucket is chosen from the query time. If no bucket matches, for example when
            // fTime is over 400, m_NowBucket keeps the list from the previous call.
            if (m_iInterval * i <= fTime && fTime <= m_iInterval * (i + 1))
            {
                // A boundary time belongs to the lower bucket: fTime 40 selects bucket 0 because
                // the first match breaks the loop.
                m_NowBucket = m_LineList[i];
                break;
            }
        }
        for (int i = 0; i < m_NowBucket.Count; ++i)
        {
            // Exceptions from the dictionary sharing are swallowed, so the path still reports its
            // fish.
            try
            {
                FindInDictionary(m_NowBucket[i], LineListScript[m_NowBucket[i]].m_LineID);
            }
            catch (Exception)
            {
            }
            // m_Data is replaced for each path, so after the loop it holds only the last path's
            // fish, which the odds methods then read.
            m_Data = LineListScript[m_NowBucket[i]].GetFishData(fTime, true);
            for (int j = 0; j < m_Data.Count; ++j)
            {
                sFishStatus theFish = new sFishStatus();
                theFish.GroupOder = LineListScript[m_NowBucket[i]].GroupOrder;
                theFish.GroupID = LineListScript[m_NowBucket[i]].ParentGroupID;
                theFish.LineID = LineListScript[m_NowBucket[i]].m_LineID;
                // On a Flash_Fish path only the fish whose Index equals m_FishKindIndex is
                // reported as Flash_Fish and the others become Normal; every other kind applies to
                // all fish of the path.
                theFish.FishKind = (int)(LineListScript[m_NowBucket[i]].m_FishKind == DrawGizmos.eFishKind.Flash_Fish
                    ? (LineListScript[m_NowBucket[i]].m_FishKindIndex == m_Data[j].Index ? LineListScript[m_NowBucket[i]].m_FishKind : DrawGizmos.eFishKind.Normal)
                    : LineListScript[m_NowBucket[i]].m_FishKind);
                theFish.ID = m_Data[j].ID;
                theFish.Position = m_Data[j].Position;
                theFish.NextPosition = m_Data[j].NextPosition;
                theFish.SerialID = LineListScript[m_NowBucket[i]].m_FishCount[m_Data[j].Index];
                // Resizes to exactly fishIndex + 1, so a full array grows by a single slot per
                // fish.
                if (array.Length <= fishIndex)
                    System.Array.Resize(ref array, fishIndex + 1);
                array[fishIndex] = theFish;
                fishIndex++;
            }
        }
        // Terminator record; apart from SerialID its fields are left at their defaults.
        sFishStatus data = new sFishStatus();
        data.SerialID = -1;
        if (array.Length <= fishIndex)
            System.Array.Resize(ref array, fishIndex + 1);
        array[fishIndex] = data;
    }

    /// <summary>
    /// Loads the main-group prefab by ID, attaches it under the UI camera with a reset transform,
    /// and schedules each of its groups at its delay. Group[j] is paired with GroupDelayTime[j] by
    /// position, so the child GroupDefine order must match the delay list and have at least as many
    /// entries. Looping groups go through _setScript until m_fTotalTime; the rest are cloned once
    /// from Resources/Prefab by name.
    /// </summary>
    public void SetMainGroup(int mainGroupID)
    {
        // When no main-group ID matches, tableName stays empty and m_fTotalTime keeps its previous
        // value.
        string tableName =  string.Empty;
        for (int i = 0; i < mMainGroupNameList.Count; i++)
        {
            if (mMainGroupNameList[i].nID == mainGroupID)
            {
                tableName = mMainGroupNameList[i].NameTable;
                m_fTotalTime = mMainGroupNameList[i].TotalTime;
                break;
            }
        }
        m_MainGroup = Instantiate(Resources.Load("Prefab/" + tableName) as GameObject);
        if (m_MainGroup != null)
        {
            // The definition is searched among the children, so it may sit below the prefab root;
            // when none is found nothing is scheduled.
            m_MainGroupDef = (MainGroupDefine)m_MainGroup.GetComponentInChildren(typeof(MainGroupDefine));
            m_MainGroup.name = tableName;
            m_MainGroup.transform.parent = m_UI_Camera.transform;
            m_MainGroup.transform.localScale = Vector3.one;
            m_MainGroup.transform.localPosition = Vector3.zero;
            m_MainGroup.transform.localRotation = Quaternion.Euler(Vector3.zero);
        }
        if (m_MainGroupDef != null)
        {
            GroupDefine[] Group = m_MainGroupDef.GetComponentsInChildren<GroupDefine>();
            for (int j = 0; j < m_MainGroupDef.GroupDelayTime.Count; j++)
            {
                if (Group[j].m_Loop && Group[j].m_LoopCount > 0 && Group[j].m_LoopIntervalTime > 0)
                    _setScript(Group[j], j, Group[j].m_LoopCount, Group[j].m_LoopIntervalTime, m_MainGroupDef.GroupDelayTime[j].GroupDelayTime, m_fTotalTime);
                else
                    SetPlay(SetSchedule(Group[j].name), m_MainGroupDef.GroupDelayTime[j].GroupDelayTime);

            }
            // The main group is hidden once its groups are scheduled; the group clones made by the
            // schedule methods are hidden too.
            m_MainGroup.SetActive(false);
        }
        // Outside release builds, appends the fps to m_szFpsSave 2000 seconds later; Clear cancels
        // this pending call.
        if (!igamingslib.VersionEx.IS_RELEASE_VERSION)
            Invoke("_saveFps" , 2000f);
    }
    /// <summary>
    /// Starts every path of the group at groupOrder at fTime and files its index into the buckets
    /// from the start bucket through the bucket holding its end time. Example with 40-second
    /// buckets: start 50 and m_fEndTime 100 end at 150, so the path goes into buckets 1, 2 and 3. A
    /// start past 400 matches no bucket and the path goes only into the last one.
    /// </summary>
    public void SetPlay(int groupOrder, float fTime)
    {
        for (int j = 0; j < LineListScript.Count; j++)
        {
            if (groupOrder == LineListScript[j].GroupOrder)
            {
                // SetStart returns how many IDs it used, so IDs stay consecutive and distinct
                // across all started paths until Clear.
                m_FishIdCount += LineListScript[j].SetStart(m_FishIdCount, fTime);
                float endTime = fTime + LineListScript[j].m_fEndTime;
                bool bJudge = false;
                for (int i = 0; i < m_CutPart; i++)
                {
                    if (m_iInterval * i <= fTime && fTime <= m_iInterval * (i + 1))
                    {
                        m_LineList[i].Add(j);
                        // The k loop starts at 0 but adds only to buckets above the start bucket,
                        // and stops at the bucket holding the end time; an end time past 400 adds
                        // the path to every later bucket.
                        for (int k = 0; k < m_CutPart; k++)
                        {
                            if (k > i)
                                m_LineList[k].Add(j);
                            if (m_iInterval * k <= endTime && endTime <= m_iInterval * (k + 1))
                            {
                                bJudge = true;
                                break;
                            }
                        }
                        bJudge = true;
                        break;
                    }
                }
                if (!bJudge)
                    m_LineList[m_CutPart - 1].Add(j);
            }
        }
    }

    /// <summary>
    /// Schedules an already loaded group by cloning it, unlike the SetSchedule overloads which load
    /// from Resources. The name lookup keeps the last matching row and uses only its name. Returns
    /// the new group order, which the caller passes to SetPlay.
    /// </summary>
    public int SetScheduleInUnity(int index, GroupDefine Group)
    {
        string tableName = string.Empty;
        for (int i = 0; i < mGroupNameList.Count; i++)
        {
            if (mGroupNameList[i].NameTable == Group.name)
            {
                tableName = mGroupNameList[i].NameTable;
            }
        }
        // The given group is cloned directly rather than loaded from Resources. The clone keeps
        // the group's name when the group table lists it, or stays unnamed.
        GameObject obj = Instantiate(Group.gameObject);
        if (Group != null)
        {
            obj.name = tableName;
            obj.transform.parent = m_UI_Camera.transform;
            obj.transform.localScale = Vector3.one;
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localRotation = Quaternion.Euler(Vector3.zero);
            m_GroupList.Add(obj);
            GroupDefine gGroup = obj.GetComponent<GroupDefine>();
            // OrderID is the clone's position in m_GroupList. AddGroupLines and SetPlay locate the
            // group's lines by this order.
            gGroup.OrderID = m_GroupList.Count - 1;
            AddGroupLines(gGroup.OrderID);
            obj.SetActive(false);
            return gGroup.OrderID;
        }
        else
            return -1;
    }

    /// <summary>
    /// Loads Resources/Prefab/Name, attaches the clone under the UI camera, registers its lines and
    /// returns its group order for SetPlay, or -1 when the clone is null. The GroupDefine must sit
    /// on the prefab root.
    /// </summary>
    public int SetSchedule(string Name)
    {
        GameObject obj = Instantiate(Resources.Load("Prefab/" + Name) as GameObject);
        if (obj != null)
        {
            obj.name = Name;
            obj.transform.parent = m_UI_Camera.transform;
            obj.transform.localScale = Vector3.one;
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localRotation = Quaternion.Euler(Vector3.zero);
            m_GroupList.Add(obj);
            GroupDefine gGroup = obj.GetComponent<GroupDefine>();
            gGroup.OrderID = m_GroupList.Count - 1;
            AddGroupLines(gGroup.OrderID);
            obj.SetActive(false);
            return gGroup.OrderID;
        }
        else
            return -1;
    }

    /// <summary>
    /// Same steps as SetSchedule(string), but the prefab name is looked up by group ID; with
    /// duplicate IDs the last matching row is used.
    /// </summary>
    public int SetSchedule(int groupID)
    {
        string tableName = string.Empty;
        for (int i = 0; i < mGroupNameList.Count; i++)
        {
            if (mGroupNameList[i].nID == groupID)
            {
                tableName = mGroupNameList[i].NameTable;
            }
        }
        GameObject obj = Instantiate(Resources.Load("Prefab/" + tableName) as GameObject);
        if (obj != null)
        {
            obj.name = tableName;
            obj.transform.parent = m_UI_Camera.transform;
            obj.transform.localScale = Vector3.one;
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localRotation = Quaternion.Euler(Vector3.zero);
            m_GroupList.Add(obj);
            GroupDefine gGroup = obj.GetComponent<GroupDefine>();
            gGroup.OrderID = m_GroupList.Count - 1;
            AddGroupLines(gGroup.OrderID);
            obj.SetActive(false);
            return gGroup.OrderID;
        }
        else
            return -1;
    }
    /// <summary>
    /// Destroys every cloned group and the main group and empties the registries and buckets. The
    /// m_CutPart bucket lists themselves are kept, so SetPlay can refill them without Awake, and
    /// the loaded tables are untouched, so scheduling can start again without reloading.
    /// </summary>
    public void Clear()
    {
        for (int i = 0; i < m_GroupList.Count; ++i)
            DestroyImmediate(m_GroupList[i]);
        m_GroupList.Clear();
        LineListScript.Clear();
        for (int i = 0; i < m_CutPart; i++)
            m_LineList[i].Clear();
        m_FirstLineByID.Clear();
        DestroyImmediate(m_MainGroup);
        // Reset because the counter is static and would otherwise carry IDs over into the next
        // schedule.
        m_FishIdCount = 0;
        m_szFpsSave = string.Empty;
        CancelInvoke("_saveFps");
    }

    /// <summary>
    /// Turns moveObject to face from v3St toward v3 in the XY plane using z = 270 - atan2(dy, -dx)
    /// in degrees. Examples: moving right (dx 1, dy 0) gives 270 - 180 = 90, moving left gives 270,
    /// and moving up (dx 0, dy 1) gives 180.
    /// </summary>
    public void setDXY(GameObject moveObject, Vector3 v3St, Vector3 v3)
    {
        float dx = v3.x - v3St.x;
        float dy = v3.y - v3St.y;
        Vector3 newAngle = Vector3.zero;
        newAngle.z = 270 - Mathf.Atan2(dy, -dx) * Mathf.Rad2Deg;
        moveObject.transform.localEulerAngles = newAngle;
    }

    /// <summary>
    /// Example: 30 frames counted over 0.52 seconds give about 57.7 fps. Real time is used, so the
    /// value does not follow Time.timeScale.
    /// </summary>
    void Update()
    {
        m_iFrames++;
        float fTime = Time.realtimeSinceStartup;
        if (fTime > m_fBefTime + DEF_FPS_UPDATE_INTERVAL)
        {
            m_fFps = m_iFrames / (fTime - m_fBefTime);
            m_iFrames = 0;
            m_fBefTime = fTime;
        }   
    }

    void _saveFps()
    {
        m_szFpsSave += m_fFps;
    }

    /// <summary>
    /// Writes MainGroupTable.xml under Resources/StreamingAssets in the form LoadMainGroup reads:
    /// one SerialN element per row, Data "name,id" first and TotalTime second. Each total time is
    /// recomputed through GetMainGroupToatalTime, which instantiates that main group.
    /// </summary>
    public void SaveMainGroup()
    {
        string path = Application.dataPath + "/06_OceanKing2/Resources/StreamingAssets/MainGroupTable.xml";

        //創造預設結構

        XmlDocument xmlDoc = new XmlDocument();
        XmlElement elmRoot = xmlDoc.CreateElement("MainGroup");
        xmlDoc.AppendChild(elmRoot);

        for (int i = 0; i < mMainGroupNameList.Count; i++)
        {
            XmlElement serialelement = xmlDoc.CreateElement("Serial" + (i + 1).ToString());
            XmlElement SubData = xmlDoc.CreateElement("Data");
            SubData.InnerText = mMainGroupNameList[i].NameTable + "," + mMainGroupNameList[i].nID;
            serialelement.AppendChild(SubData);

            //加入總時間
            XmlElement SubTotalTime = xmlDoc.CreateElement("TotalTime");
            SubTotalTime.InnerText = GetMainGroupToatalTime(mMainGroupNameList[i].nID).ToString();
            serialelement.AppendChild(SubTotalTime);

            elmRoot.AppendChild(serialelement);
        }
        // File.CreateText replaces any existing file; the document is written only after every row
        // has been built.
        StreamWriter sw = System.IO.File.CreateText(path);
        xmlDoc.Save(sw);
        sw.Close();
    }

    /// <summary>
    /// Writes GroupTable.xml with one SerialN element per row holding Data "name,id", the form
    /// LoadGroup reads, then runs CreateLineData, which rebuilds the line table and the three
    /// server tables from the same group list.
    /// </summary>
    public void SaveGroup()
    {
        string path = Application.dataPath + "/06_OceanKing2/Resources/StreamingAssets/GroupTable.xml";
        //創造預設結構
        XmlDocument xmlDoc = new XmlDocument();
        XmlElement elmRoot = xmlDoc.CreateElement("Group");
        xmlDoc.AppendChild(elmRoot);


        for (int i = 0; i < mGroupNameList.Count; i++)
        {
            XmlElement serialelement = xmlDoc.CreateElement("Serial" + (i + 1).ToString());
            XmlElement SubData = xmlDoc.CreateElement("Data");
            SubData.InnerText = mGroupNameList[i].NameTable + "," + mGroupNameList[i].nID;
            serialelement.AppendChild(SubData);
            elmRoot.AppendChild(serialelement);
        }
        StreamWriter sw = System.IO.File.CreateText(path);
        xmlDoc.Save(sw);
        sw.Close();
        CreateLineData();
    }

    /// <summary>
    /// Writes ServerGroupTable.xml for every main group except the four special ones. Each
    /// MainGroup element holds Data, ID, FishCount and TotalTime, then one Group element per child
    /// group found in the group table, with its line IDs from myDict, its settings, and its start
    /// and end times.
    /// </summary>
    public void SaveServerGroup(Dictionary<string, int> myDict)
    {
        string path = Application.dataPath + "/06_OceanKing2/Resources/StreamingAssets/ServerGroupTable.xml";
        XmlDocument xmlDoc = new XmlDocument();
        XmlElement elmRoot = xmlDoc.CreateElement("Main");
        xmlDoc.AppendChild(elmRoot);
        for (int i = 0; i < mMainGroupNameList.Count; i++)
        {
            #region 跳過規則型態
            // These four names are exactly the ones SaveSpecialGroup keeps, so each main group
            // goes into one of the two files.
            if (mMainGroupNameList[i].NameTable == "M_Catch_Fish" || mMainGroupNameList[i].NameTable == "M_Flash_Fish" || mMainGroupNameList[i].NameTable == "M_Wind_Fish" || mMainGroupNameList[i].NameTable == "M_Bomb_Crab")
                continue;
            #endregion              
            GameObject moveGroup = Instantiate(Resources.Load("Prefab/" + mMainGroupNameList[i].NameTable) as GameObject);
            MainGroupDefine mMain = moveGroup.GetComponent<MainGroupDefine>();
            XmlElement serialelement = xmlDoc.CreateElement("MainGroup");
            XmlElement SubData = xmlDoc.CreateElement("Data");
            SubData.InnerText = mMainGroupNameList[i].NameTable;

            //MainGroupID
            XmlElement SubMainGroupID = xmlDoc.CreateElement("ID");
            SubMainGroupID.InnerText = mMainGroupNameList[i].nID.ToString();

            XmlElement SubFishTotal = xmlDoc.CreateElement("FishCount");
            SubFishTotal.InnerText = mMain.FishCount.ToString();
            XmlElement SubTotalTime = xmlDoc.CreateElement("TotalTime");
            SubTotalTime.InnerText = GetMainGroupToatalTime(mMainGroupNameList[i].nID).ToString();

            serialelement.AppendChild(SubData);
            serialelement.AppendChild(SubMainGroupID);
            serialelement.AppendChild(SubFishTotal);
            serialelement.AppendChild(SubTotalTime);

            if (moveGroup != null)
            {
                mMain.FishCount = int.Parse(SubFishTotal.InnerText);
                GroupDefine[] nGroup = moveGroup.GetComponentsInChildren<GroupDefine>();
                // Child groups are matched to the table by name; a child missing from
                // mGroupNameList writes no Group element. GroupDelayTime[j] is read by the child's
                // position, so the delay list must follow the child order.
                for (int j = 0; j < nGroup.Length; j++)
                {
                    for (int k = 0; k < mGroupNameList.Count; k++)
                    {
                        if (nGroup[j].name == mGroupNameList[k].NameTable)
                        {
                            //GroupName
                            XmlElement SubGroupElem = xmlDoc.CreateElement("Group");
                            XmlElement SubGroupName = xmlDoc.CreateElement("Data");
                            SubGroupName.InnerText = mMain.GroupDelayTime[j].GroupName;

                            //GroupID
                            XmlElement SubGroupID = xmlDoc.CreateElement("ID");
                            SubGroupID.InnerText = mGroupNameList[k].nID.ToString();

                            // LineNum counts FishNameList entries while Line elements are written
                            // only for lines found in myDict, so the two can differ, and LineNum
                            // reads 0 for groups that use EditorOnly children.
                            XmlElement SubLineNum = xmlDoc.CreateElement("LineNum");
                            try
                            {
                                // The group prefab is instantiated on its own to list its lines
                                // and is destroyed after its elements are written.
                                GameObject groupObj = Instantiate(Resources.Load("Prefab/" + mGroupNameList[k].NameTable) as GameObject);
                                SubGroupElem.AppendChild(SubGroupName);
                                SubGroupElem.AppendChild(SubGroupID);

                                if (groupObj != null)
                                {
                                    GroupDefine mGroup = groupObj.GetComponent<GroupDefine>();
                                    SubLineNum.InnerText = mGroup.FishNameList.Length.ToString();
                                    SubGroupElem.AppendChild(SubLineNum);

                                    if (mGroup != null && mGroup.FishNameList != null && mGroup.FishNameList.Length != 0)
                                    {
                                        for (int l = 0; l < mGroup.FishNameList.Length; l++)
                                        {
                                            GameObject lineObj = groupObj.transform.FindChild(mGroup.FishNameList[l]).gameObject;
                                            // myDict holds only lines that SaveLineData wrote,
                                            // that is, lines with at least one fish; other lines
                                            // get no Line element.
                                            if (myDict.ContainsKey(lineObj.name))
                                            {
                                                int nTo = myDict[lineObj.name];
                                                XmlElement SubLineID = xmlDoc.CreateElement("Line");
                                                SubLineID.InnerText = nTo.ToString();
                                                SubGroupElem.AppendChild(SubLineID);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        foreach (Transform tran in groupObj.transform)
                                        {
                                            if (tran.CompareTag("EditorOnly"))
                                            {
                                                if (myDict.ContainsKey(tran.gameObject.name))
                                                {
                                                    int nTo = myDict[tran.gameObject.name];
                                                    XmlElement SubLineID = xmlDoc.CreateElement("Line");
                                                    SubLineID.InnerText = nTo.ToString();
                                                    SubGroupElem.AppendChild(SubLineID);
                                                }
                                            }
                                        }
                                    }
                                    GroupDefine tempDef = groupObj.GetComponent<GroupDefine>();
                                    if (tempDef != null)
                                    {
                                        XmlElement SubKind = xmlDoc.CreateElement("Kind");
                                        SubKind.InnerText = ((int)tempDef.m_Kind).ToString();
                                        SubGroupElem.AppendChild(SubKind);

                                        XmlElement SubScene = xmlDoc.CreateElement("Scene");
                                        SubScene.InnerText = tempDef.m_Scene.ToString();
                                        SubGroupElem.AppendChild(SubScene);

                                        XmlElement SubGroupDelayTime = xmlDoc.CreateElement("GroupDelayTime");
                                        SubGroupDelayTime.InnerText = mMain.GroupDelayTime[j].GroupDelayTime.ToString();
                                        SubGroupElem.AppendChild(SubGroupDelayTime);

                                        XmlElement SubLoop = xmlDoc.CreateElement("Loop");
                                        SubLoop.InnerText = tempDef.m_Loop.ToString();
                                        SubGroupElem.AppendChild(SubLoop);

                                        XmlElement SubLoopCount = xmlDoc.CreateElement("LoopCount");
                                        SubLoopCount.InnerText = tempDef.m_LoopCount.ToString();
                                        SubGroupElem.AppendChild(SubLoopCount);

                                        XmlElement SubLoopIntervalTime = xmlDoc.CreateElement("LoopIntervalTime");
                                        SubLoopIntervalTime.InnerText = tempDef.m_LoopIntervalTime.ToString();
                                        SubGroupElem.AppendChild(SubLoopIntervalTime);

                                        //GroupStartTime
                                        XmlElement SubGroupStartTime = xmlDoc.CreateElement("GroupStartTime");
                                        // The start time is the same delay value written as
                                        // GroupDelayTime.
                                        SubGroupStartTime.InnerText = mMain.GroupDelayTime[j].GroupDelayTime.ToString();
                                        SubGroupElem.AppendChild(SubGroupStartTime);

                                        //GroupEndTime
                                        XmlElement SubGroupEndTime = xmlDoc.CreateElement("GroupEndTime");
                                        // The end time is the latest delay plus VirtualPlay over
                                        // the lines of this child group, using the delay row whose
                                        // name matches. Example: delay 20 with lines finishing
                                        // after 30 and 45 seconds gives 65. With no matching row
                                        // the element is written empty.
                                        float groupEnd = 0;
                                        LineControl[] nLine = nGroup[j].GetComponentsInChildren<LineControl>();
                                        for (int n = 0; n < nLine.Length; n++)
                                        {
                                            DrawGizmos lineScript = nLine[n].GetComponentInChildren<DrawGizmos>();
                                            for (int m = 0; m < mMain.GroupDelayTime.Count; m++)
                                            {
                                                if (nGroup[j].name == mMain.GroupDelayTime[m].GroupName)
                                                {
                                                    float lineEnd = mMain.GroupDelayTime[m].GroupDelayTime + lineScript.VirtualPlay();
                                                    if (lineEnd > groupEnd)
                                                        groupEnd = lineEnd;
                                                    SubGroupEndTime.InnerText = groupEnd.ToString();
                                                }
                                            }
                                        }
                                        SubGroupElem.AppendChild(SubGroupEndTime);
                                    }
                                    DestroyImmediate(groupObj);
                                }
                            }
                            catch (Exception ex)
                            {
                                Debug.LogError("GroupName = " + mGroupNameList[k].NameTable + ", e:" + ex.ToString());
                            }
                            // Appended after the try, so a group whose export failed still appears
                            // with whatever children were added before the error.
                            serialelement.AppendChild(SubGroupElem);
                        }
                    }
                }
            }
            elmRoot.AppendChild(serialelement);
            // The main-group clone existed only to read its definition and child groups.
            DestroyImmediate(moveGroup);
        }

        StreamWriter sw = System.IO.File.CreateText(path);
        xmlDoc.Save(sw);
        sw.Close();
        Debug.LogWarning("[" + DateTime.Now + "] SaveServerGroup Finish !!!");
    }

    /// <summary>
    /// Writes ServerSpecialTable.xml for the four special main groups only, with the same element
    /// layout as SaveServerGroup. It has no per-group try, so an exception stops the export before
    /// the file is written.
    /// </summary>
    public void SaveSpecialGroup(Dictionary<string, int> myDict)
    {
        string path = Application.dataPath + "/06_OceanKing2/Resources/StreamingAssets/ServerSpecialTable.xml";
        XmlDocument xmlDoc = new XmlDocument();
        XmlElement elmRoot = xmlDoc.CreateElement("Main");
        xmlDoc.AppendChild(elmRoot);
        for (int i = 0; i < mMainGroupNameList.Count; i++)
        {
            #region 跳過規則型態
            if (mMainGroupNameList[i].NameTable != "M_Catch_Fish" && mMainGroupNameList[i].NameTable != "M_Flash_Fish" && mMainGroupNameList[i].NameTable != "M_Wind_Fish" && mMainGroupNameList[i].NameTable != "M_Bomb_Crab")
                continue;
            #endregion              
            GameObject moveGroup = Instantiate(Resources.Load("Prefab/" + mMainGroupNameList[i].NameTable) as GameObject);
            MainGroupDefine mMain = moveGroup.GetComponent<MainGroupDefine>();
            XmlElement serialelement = xmlDoc.CreateElement("MainGroup");
            XmlElement SubData = xmlDoc.CreateElement("Data");
            SubData.InnerText = mMainGroupNameList[i].NameTable;

            //MainGroupID
            XmlElement SubMainGroupID = xmlDoc.CreateElement("ID");
            SubMainGroupID.InnerText = mMainGroupNameList[i].nID.ToString();

            XmlElement SubFishTotal = xmlDoc.CreateElement("FishCount");
            SubFishTotal.InnerText = mMain.FishCount.ToString();
            XmlElement SubTotalTime = xmlDoc.CreateElement("TotalTime");
            SubTotalTime.InnerText = GetMainGroupToatalTime(mMainGroupNameList[i].nID).ToString();

            serialelement.AppendChild(SubData);
            serialelement.AppendChild(SubMainGroupID);
            serialelement.AppendChild(SubFishTotal);
            serialelement.AppendChild(SubTotalTime);

            if (moveGroup != null)
            {
                mMain.FishCount = int.Parse(SubFishTotal.InnerText);
                GroupDefine[] nGroup = moveGroup.GetComponentsInChildren<GroupDefine>();
                for (int j = 0; j < nGroup.Length; j++)
                {
                    for (int k = 0; k < mGroupNameList.Count; k++)
                    {
                        if (nGroup[j].name == mGroupNameList[k].NameTable)
                        {
                            //GroupName
                            XmlElement SubGroupElem = xmlDoc.CreateElement("Group");
                            XmlElement SubGroupName = xmlDoc.CreateElement("Data");
                            SubGroupName.InnerText = mMain.GroupDelayTime[j].GroupName;

                            //GroupID
                            XmlElement SubGroupID = xmlDoc.CreateElement("ID");
                            SubGroupID.InnerText = mGroupNameList[k].nID.ToString();

                            XmlElement SubLineNum = xmlDoc.CreateElement("LineNum");
                            GameObject groupObj = Instantiate(Resources.Load("Prefab/" + mGroupNameList[k].NameTable) as GameObject);
                            SubGroupElem.AppendChild(SubGroupName);
                            SubGroupElem.AppendChild(SubGroupID);

                            if (groupObj != null)
                            {
                                GroupDefine mGroup = groupObj.GetComponent<GroupDefine>();
                                SubLineNum.InnerText = mGroup.FishNameList.Length.ToString();
                                SubGroupElem.AppendChild(SubLineNum);

                                if (mGroup != null && mGroup.FishNameList != null && mGroup.FishNameList.Length != 0)
                                {
                                    for (int l = 0; l < mGroup.FishNameList.Length; l++)
                                    {
                                        GameObject lineObj = groupObj.transform.FindChild(mGroup.FishNameList[l]).gameObject;
                                        if (myDict.ContainsKey(lineObj.name))
                                        {
                                            int nTo = myDict[lineObj.name];
                                            XmlElement SubLineID = xmlDoc.CreateElement("Line");
                                            SubLineID.InnerText = nTo.ToString();
                                            SubGroupElem.AppendChild(SubLineID);
                                        }
                                    }
                                }
                                else
                                {
                                    foreach (Transform tran in groupObj.transform)
                                    {
                                        if (tran.CompareTag("EditorOnly"))
                                        {
                                            if (myDict.ContainsKey(tran.gameObject.name))
                                            {
                                                int nTo = myDict[tran.gameObject.name];
                                                XmlElement SubLineID = xmlDoc.CreateElement("Line");
                                                SubLineID.InnerText = nTo.ToString();
                                                SubGroupElem.AppendChild(SubLineID);
                                            }
                                        }
                                    }
                                }
                                GroupDefine tempDef = groupObj.GetComponent<GroupDefine>();
                                if (tempDef != null)
                                {
                                    XmlElement SubKind = xmlDoc.CreateElement("Kind");
                                    SubKind.InnerText = ((int)tempDef.m_Kind).ToString();
                                    SubGroupElem.AppendChild(SubKind);

                                    XmlElement SubScene = xmlDoc.CreateElement("Scene");
                                    SubScene.InnerText = tempDef.m_Scene.ToString();
                                    SubGroupElem.AppendChild(SubScene);

                                    XmlElement SubGroupDelayTime = xmlDoc.CreateElement("GroupDelayTime");
                                    SubGroupDelayTime.InnerText = mMain.GroupDelayTime[j].GroupDelayTime.ToString();
                                    SubGroupElem.AppendChild(SubGroupDelayTime);

                                    XmlElement SubLoop = xmlDoc.CreateElement("Loop");
                                    SubLoop.InnerText = tempDef.m_Loop.ToString();
                                    SubGroupElem.AppendChild(SubLoop);

                                    XmlElement SubLoopCount = xmlDoc.CreateElement("LoopCount");
                                    SubLoopCount.InnerText = tempDef.m_LoopCount.ToString();
                                    SubGroupElem.AppendChild(SubLoopCount);

                                    XmlElement SubLoopIntervalTime = xmlDoc.CreateElement("LoopIntervalTime");
                                    SubLoopIntervalTime.InnerText = tempDef.m_LoopIntervalTime.ToString();
                                    SubGroupElem.AppendChild(SubLoopIntervalTime);

                                    //GroupStartTime
                                    XmlElement SubGroupStartTime = xmlDoc.CreateElement("GroupStartTime");
                                    SubGroupStartTime.InnerText = mMain.GroupDelayTime[j].GroupDelayTime.ToString();
                                    SubGroupElem.AppendChild(SubGroupStartTime);

                                    //GroupEndTime
                                    XmlElement SubGroupEndTime = xmlDoc.CreateElement("GroupEndTime");
                                    float groupEnd = 0;
                                    LineControl[] nLine = nGroup[j].GetComponentsInChildren<LineControl>();
                                    for (int n = 0; n < nLine.Length; n++)
                                    {
                                        DrawGizmos lineScript = nLine[n].GetComponentInChildren<DrawGizmos>();
                                        for (int m = 0; m < mMain.GroupDelayTime.Count; m++)
                                        {
                                            if (nGroup[j].name == mMain.GroupDelayTime[m].GroupName)
                                            {
                                                float lineEnd = mMain.GroupDelayTime[m].GroupDelayTime + lineScript.VirtualPlay();
                                                if (lineEnd > groupEnd)
                                                    groupEnd = lineEnd;
                                                SubGroupEndTime.InnerText = groupEnd.ToString();
                                            }
                                        }
                                    }
                                    SubGroupElem.AppendChild(SubGroupEndTime);
                                }
                                DestroyImmediate(groupObj);
                            }
                            serialelement.AppendChild(SubGroupElem);
                        }
                    }
                }
            }
            elmRoot.AppendChild(serialelement);
            DestroyImmediate(moveGroup);
        }

        StreamWriter sw = System.IO.File.CreateText(path);
        xmlDoc.Save(sw);
        sw.Close();
        Debug.LogWarning("[" + DateTime.Now + "] SaveSpecialGroup Finish !!");
    }

    /// <summary>
    /// Appends one SerialN element for a path with at least one fish and returns nIDCount + 1; a
    /// null path or one without fish writes nothing and returns nIDCount unchanged, which callers
    /// compare to know whether the line got an ID. Example: the first written line "A" becomes
    /// Serial1 with ID "A,0", and the call returns 1.
    /// </summary>
    int SaveLineData(DrawGizmos LineScript, XmlElement elmRoot, XmlDocument xmlDoc, string lineName, int nIDCount)
    {
        if (LineScript != null && LineScript.m_FishID.Length != 0)
        {
            XmlElement PlayTag;
            PlayTag = xmlDoc.CreateElement("Serial" + (nIDCount + 1).ToString());
            //ID	
            XmlElement SubID = xmlDoc.CreateElement("ID");
            SubID.InnerText = lineName + "," + nIDCount.ToString();

            //新增魚資料
            XmlElement SubFish = xmlDoc.CreateElement("Fish");
            // Fish IDs joined with commas and no trailing comma.
            string tempString = "";
            for (int i = 0; i < LineScript.m_FishID.Length; i++)
            {
                if (i == 0)
                    tempString = LineScript.m_FishID[i].ToString();
                else
                    tempString += "," + LineScript.m_FishID[i].ToString();
            }
            SubFish.InnerText = tempString;


            //魚類型
            XmlElement SubFishKind = xmlDoc.CreateElement("FishKind");
            SubFishKind.InnerText = ((int)LineScript.m_FishKind).ToString();
            PlayTag.AppendChild(SubID);
            PlayTag.AppendChild(SubFish);
            PlayTag.AppendChild(SubFishKind);
            //結束時間
            XmlElement SubEndTime = xmlDoc.CreateElement("FinishTime");
            SubEndTime.InnerText = LineScript.VirtualPlay().ToString();
            PlayTag.AppendChild(SubEndTime);
            //DelayTime	
            XmlElement SubDelayTime = xmlDoc.CreateElement("DelayTime");
            SubDelayTime.InnerText = LineScript.m_DelayTime.ToString();
            PlayTag.AppendChild(SubDelayTime);
            //BaseSpeed
            XmlElement SubBaseSpeed = xmlDoc.CreateElement("BaseSpeed");
            SubBaseSpeed.InnerText = LineScript.m_BaseSpeed.ToString();
            PlayTag.AppendChild(SubBaseSpeed);
            //Interval
            XmlElement SubInterval = xmlDoc.CreateElement("Interval");
            SubInterval.InnerText = LineScript.m_fInterval.ToString();
            PlayTag.AppendChild(SubInterval);
            //SpeedKind
            XmlElement SubSpeedKind = xmlDoc.CreateElement("SpeedKind");
            SubSpeedKind.InnerText = ((int)LineScript.m_SpeedKind).ToString();
            PlayTag.AppendChild(SubSpeedKind);
            //BaseLinePos
            XmlElement SubBaseLinePos = xmlDoc.CreateElement("BaseLinePos");
            // Vectors are written as "x,y,z" using float.ToString, which follows the current
            // culture's number format.
            Vector3 baseLinePos = LineScript.GetBaseLinePosition();
            SubBaseLinePos.InnerText = baseLinePos.x.ToString() + "," + baseLinePos.y.ToString() + "," + baseLinePos.z.ToString();
            PlayTag.AppendChild(SubBaseLinePos);

            XmlElement SubNodeList = xmlDoc.CreateElement("NodeList");
            List<Vector3> ListNode = LineScript.GetNodePositionList();
            for (int i = 0; i < ListNode.Count; i++)
            {
                XmlElement SubNode = xmlDoc.CreateElement("Node");
                SubNode.InnerText = ListNode[i].x.ToString() + "," + ListNode[i].y.ToString() + "," + ListNode[i].z.ToString();
                SubNodeList.AppendChild(SubNode);
            }
            PlayTag.AppendChild(SubNodeList);

            // Each key of the speed curve becomes "inTangent,outTangent,tangentMode,time,value" in
            // that order.
            XmlElement SubSpeedCruve = xmlDoc.CreateElement("SpeedCruve");
            for (int i = 0; i < LineScript.m_FishMoveSpeed.length; i++)
            {
                XmlElement SubframKey = xmlDoc.CreateElement("frameKey");
                string tempKey = LineScript.m_FishMoveSpeed[i].inTangent.ToString() + "," +
                               LineScript.m_FishMoveSpeed[i].outTangent.ToString() + "," +
                               LineScript.m_FishMoveSpeed[i].tangentMode.ToString() + "," +
                               LineScript.m_FishMoveSpeed[i].time.ToString() + "," +
                               LineScript.m_FishMoveSpeed[i].value.ToString();
                SubframKey.InnerText = tempKey;
                SubSpeedCruve.AppendChild(SubframKey);
            }
            PlayTag.AppendChild(SubSpeedCruve);
            elmRoot.AppendChild(PlayTag);
            nIDCount++;
        }
        return nIDCount;
    }

    /// <summary>
    /// Writes ServerLineTable.xml: one Group element per group-table row with its GroupID and a
    /// Line element for each LineControl in the instantiated group prefab. An error on one line is
    /// logged and that line skipped; an error for the whole group drops its Group element.
    /// </summary>
    void CreateGroupData(Dictionary<string, int> myDict)
    {
        string path = Application.dataPath + "/06_OceanKing2/Resources/StreamingAssets/ServerLineTable.xml";
        //創造預設結構
        XmlDocument xmlDoc = new XmlDocument();
        XmlElement elmRoot = xmlDoc.CreateElement("GroupInfo");
        xmlDoc.AppendChild(elmRoot);
        for (int i = 0; i < mGroupNameList.Count; i++)
        {
            XmlElement Group = xmlDoc.CreateElement("Group");
            XmlElement GroupID = xmlDoc.CreateElement("GroupID");
            GroupID.InnerText = mGroupNameList[i].nID.ToString();
            Group.AppendChild(GroupID);
            try
            {
                GameObject moveGroup = Instantiate(Resources.Load("Prefab/" + mGroupNameList[i].NameTable) as GameObject);
                LineControl[] nLine = moveGroup.GetComponentsInChildren<LineControl>();
                for (int j = 0; j < nLine.Length; j++)
                {
                    DrawGizmos lineScript = nLine[j].GetComponentInChildren<DrawGizmos>();
                    try
                    {
                        SaveGroupData(nLine[j].name, lineScript, xmlDoc, Group, myDict);
                    }
                    catch (Exception ex)
                    {
                        Debug.LogError("SaveGroupData Error: Group = " + moveGroup.name + ", Line = " + nLine[j].name + ", " + ex.ToString());
                    }
                }
                elmRoot.AppendChild(Group);
                DestroyImmediate(moveGroup);
            }
            catch (Exception ex)
            {
                Debug.LogError("GroupName = " + mGroupNameList[i].NameTable + ", e: " + ex.ToString());
            }
        }
        StreamWriter sw = System.IO.File.CreateText(path);
        xmlDoc.Save(sw);
        sw.Close();
        Debug.LogWarning("[" + DateTime.Now + "] CreateGroupData Finish !!");

    }

    /// <summary>
    /// Adds a Line element holding the line's ID from myDict, the fish count, each fish ID, the
    /// kind and the kind index. The dictionary lookup throws for a line without an ID before
    /// anything is appended, so the caller's catch leaves no partial element.
    /// </summary>
    void SaveGroupData(string LineName, DrawGizmos LineNode, XmlDocument xmlDoc, XmlElement GroupElem, Dictionary<string, int> myDict)
    {
        XmlElement LineElem = xmlDoc.CreateElement("Line");

        XmlElement LineIDElem = xmlDoc.CreateElement("LineID");
        //由key找到Value
        int nLineID = myDict[LineName];
        LineIDElem.InnerText = nLineID.ToString();
        GroupElem.AppendChild(LineElem);
        LineElem.AppendChild(LineIDElem);

        XmlElement oFishNum = xmlDoc.CreateElement("FishNum");
        oFishNum.InnerText = LineNode.m_FishID.Length.ToString();
        LineElem.AppendChild(oFishNum);

        for (int i = 0; i < LineNode.m_FishID.Length; i++)
        {
            XmlElement oFish = xmlDoc.CreateElement("Fish");
            oFish.InnerText = LineNode.m_FishID[i].ToString();
            LineElem.AppendChild(oFish);
        }

        XmlElement oFishKind = xmlDoc.CreateElement("FishKind");
        oFishKind.InnerText = ((int)LineNode.m_FishKind).ToString();
        LineElem.AppendChild(oFishKind);

        XmlElement oFishKindIndex = xmlDoc.CreateElement("FishKindIndex");
        // An index at or past the fish count is written as 0; for example 3 fish and index 5 give
        // "0".
        oFishKindIndex.InnerText = LineNode.m_FishKindIndex >= LineNode.m_FishID.Length ? "0" : LineNode.m_FishKindIndex.ToString();
        LineElem.AppendChild(oFishKindIndex);
    }

    /// <summary>
    /// Builds LineTable.xml and the line-name-to-ID map the server tables need: lines from the Base
    /// prefab folder come first, then EditorOnly children of each group prefab whose names are not
    /// listed yet. IDs run from 0 in that order and count only lines that were written. The map
    /// then goes to SaveServerGroup, SaveSpecialGroup and CreateGroupData, in that order.
    /// </summary>
    void CreateLineData()
    {
        //以Line為單位
        //以Group為單位
        //紀錄Line>ID
        Dictionary<string, int> myDict = new Dictionary<string, int>();
        //讀取檔案
        DirectoryInfo TheFolder = new DirectoryInfo("Assets/06_OceanKing2/Resources/Prefab/Base/");
        // This folder path is relative to the process working directory, not to
        // Application.dataPath.
        FileInfo[] thefile = TheFolder.GetFiles("*.*");
        List<string> filename = new List<string>();
        for (int i = 0; i < thefile.Length; i++)
        {
            // Files such as "X.prefab.meta" also contain ".prefab" and reduce to the same name
            // "X"; the check below keeps only one copy.
            if (thefile[i].Name.IndexOf(".prefab") != -1)
            {
                string FileNameRemove = thefile[i].Name.Substring(0, thefile[i].Name.IndexOf(".prefab"));
                bool bJudege = false;
                for (int j = 0; j < filename.Count; j++)
                {
                    // Equal length together with containment means the two names are equal.
                    if (filename[j].Length == FileNameRemove.Length && filename[j].IndexOf(FileNameRemove) != -1)
                        bJudege = true;
                }
                if (!bJudege)
                    filename.Add(FileNameRemove);
            }
        }
        string path = Application.dataPath + "/06_OceanKing2/Resources/StreamingAssets/LineTable.xml";
        //創造預設結構
        XmlDocument xmlDoc = new XmlDocument();
        XmlElement elmRoot = xmlDoc.CreateElement("Group");
        xmlDoc.AppendChild(elmRoot);
        //最後一個遊戲物件
        int LastID = 0;
        //一般魚
        for (int i = 0; i < filename.Count; i++)
        {
            try
            {
                // Base lines are read from the prefab asset without instantiating it; their path
                // script is on the child Node0.
                GameObject gMovingGroup = Resources.Load("Prefab/Base/" + filename[i]) as GameObject;
                DrawGizmos gMovingData = gMovingGroup.transform.FindChild("Node0").GetComponent<DrawGizmos>();
                int nTempID = LastID;
                LastID = SaveLineData(gMovingData, elmRoot, xmlDoc, filename[i], LastID);
                if (LastID != nTempID)
                    myDict[filename[i]] = nTempID;
            }
            catch (Exception ex)
            {
                Debug.LogError(ex.ToString() + filename[i]);
            }
        }
        //特殊魚&自訂義
        for (int i = 0; i < mGroupNameList.Count; i++)
        {
            try
            {
                GameObject groupPrefab = Resources.Load("Prefab/" + mGroupNameList[i].NameTable) as GameObject;
                #region 讀資料
                List<GameObject> LinesList = new List<GameObject>();
                try
                {
                    foreach (Transform tran in groupPrefab.transform)
                    {
                        if (tran.CompareTag("EditorOnly"))
                        {
                            bool bJudege = false;
                            for (int j = 0; j < filename.Count; j++)
                            {
                                // Names already listed, from the Base folder or an earlier group,
                                // are skipped so each line name gets a single ID.
                                if (tran.gameObject.name == filename[j])
                                    bJudege = true;
                            }
                            if (!bJudege)
                            {
                                filename.Add(tran.gameObject.name);
                                LinesList.Add(tran.gameObject);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Debug.LogError(ex.ToString() + ", GroupName = " + mGroupNameList[i].NameTable);
                }
                #endregion
                for (int j = 0; j < LinesList.Count; j++)
                {
                    DrawGizmos lineScript = LinesList[j].transform.FindChild("Node0").GetComponent<DrawGizmos>();
                    int nTempID = LastID;
                    LastID = SaveLineData(lineScript, elmRoot, xmlDoc, LinesList[j].name, LastID);
                    if (LastID != nTempID)
                        myDict[LinesList[j].name] = nTempID;
                }
            }
            catch (Exception ex)
            {
                Debug.LogError(ex.ToString() + mGroupNameList[i].NameTable);
            }
        }
        // LineTable.xml is written before the server tables are built from myDict.
        StreamWriter sw = System.IO.File.CreateText(path);
        xmlDoc.Save(sw);
        sw.Close();
        #region 保存Server的檔案群組資訊
        //Server
        SaveServerGroup(myDict);
        #endregion

        #region 保存Server的特殊群組資訊
        SaveSpecialGroup(myDict);
        #endregion

        #region 保存群組資訊
        CreateGroupData(myDict);
        #endregion
    }

    /// <summary>
    /// Fills mMainGroupNameList from the MainGroupTable text asset: each child of a MainGroup
    /// element gives "name,id" from its first child and the total time from its second. If the
    /// asset is missing, the exception comes before the list is cleared, so the previous rows stay;
    /// a bad row midway leaves only the rows read before it. LoadGroup runs afterwards in every
    /// case.
    /// </summary>
    public void LoadMainGroup()
    {
        // Resources paths omit the extension; this is the file SaveMainGroup writes under
        // Resources/StreamingAssets.
        TextAsset Text = (TextAsset)Resources.Load("StreamingAssets/MainGroupTable");
        Debug.Log("load file OK!");
        #region 讀取路徑
        try
        {
            Debug.LogWarning("reader create ok");
            XmlDocument xmlDoc = new XmlDocument();
            Debug.LogWarning("xmlDoc new OK");
            xmlDoc.LoadXml(Text.text);
            Debug.Log("xmlDoc = " + xmlDoc.ToString());
            XmlNodeList rootList = xmlDoc.GetElementsByTagName("MainGroup");
            Debug.Log("Data.count = " + rootList.Count);
            mMainGroupNameList.Clear();
            for (int i = 0; i < rootList.Count; i++)
            {
                XmlNode root = rootList.Item(i);
                XmlNodeList rows = root.ChildNodes;
                for (int j = 0; j < rows.Count; ++j)
                {
                    XmlNode serial = rows.Item(j);
                    XmlNodeList childList = serial.ChildNodes;
                    XmlNode child = childList.Item(0);
                    string[] texts = child.InnerText.Split(',');
                    sGroupID TempID = new sGroupID();
                    TempID.NameTable = texts[0];
                    TempID.nID = int.Parse(texts[1]);
                    XmlNode childTotalTime = childList.Item(1);
                    TempID.TotalTime = float.Parse(childTotalTime.InnerText);
                    mMainGroupNameList.Add(TempID);
                }
            }
        }
        catch (Exception ex)
        {
            Debug.LogWarning("xml load error: " + ex.ToString());
        }
        #endregion
        //指定懲罰Group
        if (m_IsEdit)
            SetMainGroup(1);
        // When m_IsEdit is set, SetMainGroup above runs before this call fills mGroupNameList, so
        // if the group table was not loaded earlier the lines it registers get ParentGroupID -1.
        LoadGroup(null);
    }

    /// <summary>
    /// Fills mGroupNameList from the GroupTable text asset, each row giving "name,id". When
    /// MainGroup is given, each child group is played at the delay whose name matches; SetPlay
    /// receives the child's position i as the group order, so those groups must already be
    /// scheduled in that order.
    /// </summary>
    public void LoadGroup(GameObject MainGroup)
    {
        TextAsset Text = (TextAsset)Resources.Load("StreamingAssets/GroupTable");
        Debug.Log("load file OK!");
        #region 讀取路徑
        try
        {
            Debug.LogWarning("reader create ok");
            XmlDocument xmlDoc = new XmlDocument();
            Debug.LogWarning("xmlDoc new OK");
            xmlDoc.LoadXml(Text.text);
            Debug.Log("xmlDoc = " + xmlDoc.ToString());
            XmlNodeList rootList = xmlDoc.GetElementsByTagName("Group");
            Debug.Log("Data.count = " + rootList.Count);
            mGroupNameList.Clear();
            for (int i = 0; i < rootList.Count; i++)
            {
                XmlNode root = rootList.Item(i);
                XmlNodeList rows = root.ChildNodes;
                for (int j = 0; j < rows.Count; ++j)
                {
                    XmlNode serial = rows.Item(j);
                    XmlNodeList childList = serial.ChildNodes;
                    XmlNode child = childList.Item(0);
                    string[] texts = child.InnerText.Split(',');
                    sGroupID TempID = new sGroupID();
                    TempID.NameTable =  texts[0];
                    TempID.nID = int.Parse(texts[1]);
                    mGroupNameList.Add(TempID);
                }
            }
        }
        catch (Exception ex)
        {
            Debug.LogWarning("xml load error: " + ex.ToString());
        }
        #endregion
        //暫時用於編輯狀態
        if (MainGroup != null)
        {
            MainGroupDefine mainGroupDef = MainGroup.GetComponent<MainGroupDefine>();
            GroupDefine[] nGroup = MainGroup.GetComponentsInChildren<GroupDefine>();
            for (int i = 0; i < nGroup.Length; i++)
            {
                for (int j = 0; j < mainGroupDef.GroupDelayTime.Count; j++)
                {
                    if (nGroup[i].name == mainGroupDef.GroupDelayTime[j].GroupName)
                    {
                        if (nGroup[i].m_Loop && nGroup[i].m_LoopCount > 0 && nGroup[i].m_LoopIntervalTime > 0)
                            _setScript(nGroup[i], i, nGroup[i].m_LoopCount, nGroup[i].m_LoopIntervalTime, mainGroupDef.GroupDelayTime[j].GroupDelayTime, m_fTotalTime);
                        else
                            SetPlay(i, mainGroupDef.GroupDelayTime[j].GroupDelayTime);
                    }
                }
            }

        }
        m_bStart = true;
    }

    /// <summary>
    /// Searches the LineTable text asset for a row whose ID element reads "LineName,n" and returns
    /// n. It returns 0 when the name is absent or the read fails, which is also the ID of the first
    /// written line.
    /// </summary>
    public int LoadLineID(string LineName)
    {
        TextAsset Text = (TextAsset)Resources.Load("StreamingAssets/LineTable");
        #region 讀取路徑
        try
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(Text.text);
            XmlNodeList rootList = xmlDoc.GetElementsByTagName("Group");

            for (int i = 0; i < rootList.Count; i++)
            {
                XmlNode root = rootList.Item(i);
                XmlNodeList rows = root.ChildNodes;
                for (int j = 0; j < rows.Count; ++j)
                {
                    XmlNode serial = rows.Item(j);
                    XmlNodeList childList = serial.ChildNodes;
                    XmlNode child = childList.Item(0);
                    string[] texts = child.InnerText.Split(',');
                    if (LineName == texts[0])
                    {
                        return int.Parse(texts[1]);
                    }
                }
            }
        }
        catch (Exception ex)
        {
            DebugConsole.LogWarning("xml load error: " + ex.ToString());
        }
        #endregion
        return 0;
    }

    /// <summary>
    /// Requires SetMainGroup to have set m_MainGroupDef.
    /// </summary>
    public int GetFishCount()
    {
        return m_MainGroupDef.FishCount;
    }

    /// <summary>
    /// Uses the first row with GroupID; when none matches, index stays 0, an error is logged and
    /// the first row's prefab is read instead. The prefab asset is read without instantiating.
    /// </summary>
    public int GetGroupFishCount(int GroupID)
    {
        int index = 0;
        for (int i = 0, len = mGroupNameList.Count; i < len; i++)
        {
            if (mGroupNameList[i].nID == GroupID)
            {
                index = i;
                break;
            }
        }
        if (mGroupNameList[index].nID != GroupID)
            Debug.LogError("get GroupName err!");
        GameObject thisGroup = Resources.Load("Prefab/" + mGroupNameList[index].NameTable) as GameObject;
        GroupDefine g = thisGroup.GetComponent<GroupDefine>();
        return g.m_GroupFishCount;
    }

    /// <summary>
    /// Delay of the first path with this group order and m_LineID; 0 when none matches.
    /// </summary>
    public float GetAppearTime(int GroupOder, int LineID)
    {
        float AppearTime = 0;
        for (int i = 0; i < LineListScript.Count; i++)
        {
            if (LineListScript[i].GroupOrder == GroupOder && LineListScript[i].m_LineID == LineID)
            {
                AppearTime = LineListScript[i].GetLineTotalDelay();
                break;
            }
        }
        return AppearTime;
    }

    /// <summary>
    /// Falls back to this component's local position when no path matches.
    /// </summary>
    public Vector3 GetLinePosition(int GroupOder, int LineID)
    {
        for (int i = 0; i < LineListScript.Count; i++)
        {
            if (LineListScript[i].GroupOrder == GroupOder && LineListScript[i].m_LineID == LineID)
            {
                return LineListScript[i].GetBaseLinePosition();
            }
        }
        return transform.localPosition;
    }

    /// <summary>
    /// Instantiates the main group and returns the latest end over all its lines, each end being
    /// its group's delay plus the line's VirtualPlay; group j is paired with GroupDelayTime[j] by
    /// position. Example: delays 0 and 20 with the first group's line finishing at 30 and the
    /// second's at 15 give max(30, 35) = 35. An exception is logged and 0 returned.
    /// </summary>
    public float GetMainGroupToatalTime(int MainGroupID)
    {
        //1.依ID指定使用GroupID
        string tableName = "";
        for (int i = 0, len = mMainGroupNameList.Count; i < len; i++)
        {
            if (mMainGroupNameList[i].nID == MainGroupID)
            {
                tableName = mMainGroupNameList[i].NameTable;
                break;
            }
        }
        if (tableName == "")
            Debug.LogError("get GroupName err!");
        //用於取得時間
        float TotalTime = 0;
        try
        {
            GameObject thisGroup = Instantiate(Resources.Load("Prefab/" + tableName) as GameObject);
            MainGroupDefine MainGroup = thisGroup.GetComponent<MainGroupDefine>();
            if (thisGroup != null)
            {
                GroupDefine[] Group = thisGroup.GetComponentsInChildren<GroupDefine>();
                for (int j = 0; j < Group.Length; j++)
                {
                    LineControl[] Line = Group[j].GetComponentsInChildren<LineControl>();
                    for (int i = 0; i < Line.Length; i++)
                    {
                        DrawGizmos lineScript = Line[i].GetComponentInChildren<DrawGizmos>();
                        float lineEnd = MainGroup.GroupDelayTime[j].GroupDelayTime + lineScript.VirtualPlay();
                        if (lineEnd > TotalTime)
                            TotalTime = lineEnd;
                    }
                }
                DestroyImmediate(thisGroup);
                return TotalTime;
            }
            DestroyImmediate(thisGroup);
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.ToString() + "GroupName:" + tableName);
        }
        return 0;
    }

    /// <summary>
    /// Scans every registered path, not only the current bucket, and returns the first fish whose
    /// SerialID matches at fTime. Only Position and NextPosition are filled; with no match every
    /// field stays default and both positions are zero.
    /// </summary>
    public sFishStatus GetLineData(int SerialID, float fTime)
    {
        List<DrawGizmos.sFishData> fishData = new List<DrawGizmos.sFishData>();
        sFishStatus mFish = new sFishStatus();
        for (int i = 0; i < LineListScript.Count; i++)
        {
            fishData = LineListScript[i].GetFishData(fTime, true);
            for (int j = 0; j < fishData.Count; j++)
            {
                if (fishData[j].SerialID == SerialID)
                {
                    mFish.Position = fishData[j].Position;
                    mFish.NextPosition = fishData[j].NextPosition;
                    return mFish;
                }
            }
        }
        return mFish;
    }

    /// <summary>
    /// Requires SetMainGroup to have set m_MainGroupDef.
    /// </summary>
    public List<int> GetMainGroupFishKind()
    {
        return m_MainGroupDef.FishKind;
    }
}
