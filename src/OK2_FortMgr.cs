using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The forts (cannons) of the room; myFort is the local player's, which a touch on the play field fires. It
/// also opens and closes the target list, whose choice the local fort locks on.
/// </summary>
public class OK2_FortMgr : MonoBehaviour
{
	public List<OK2_fortHnd> m_vecFort;
	public OK2_fortHnd myFort;
	public OK2_TargetedListCtrl m_TagtListCtrl;
	// Opens or closes the target list
	public GameObject m_btnTagt;

	void Awake()
	{
		enabled = false;
	}

	public void init(sbyte cMyPlayerID, List<iG06_PlayerInfo> vecPlayer)
	{
		for (int i = 0; i < m_vecFort.Count; i++)
		{
			m_vecFort[i].init(i, i == cMyPlayerID);
		}
		foreach (iG06_PlayerInfo player in vecPlayer)
		{
			m_vecFort[player.m_cPlayerID].setPlayer(player);
		}
		myFort = m_vecFort[cMyPlayerID];
		m_TagtListCtrl.m_cbIconBtn = _onTagtIcon;
		UIEventListener.Get(m_btnTagt).onClick = _onTagtBtnClick;
		enabled = true;
	}

	void Update()
	{
		if (Input.GetMouseButtonDown(0))
		{
			myFort.shoot(OK2_TouchMgr.Instance.getMouseWorldPos());
		}
	}

	public void openTagtList()
	{
		m_TagtListCtrl.updTagtList();
		m_TagtListCtrl.m_goAllCntr.SetActive(true);
	}

	public void closeTagtList()
	{
		m_TagtListCtrl.m_goAllCntr.SetActive(false);
	}

	private void _onTagtBtnClick(GameObject go)
	{
		if (m_TagtListCtrl.m_goAllCntr.activeSelf)
			closeTagtList();
		else
			openTagtList();
	}

	private void _onTagtIcon(int typeID)
	{
		myFort.m_iLockType = typeID;
		closeTagtList();
	}
}
