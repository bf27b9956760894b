using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One fort (cannon) of the room: its player's name, credit and bet, its barrel, its award banners, and its
/// shots: a shot goes to the server as SHOOT_REQ, and its SHOOT_ACK brings the credit and the bullet that flies.
/// </summary>
public class OK2_fortHnd : MonoBehaviour
{
	public int Bet;
	public UILabel m_txtName;
	public UILabel m_txtCredit;
	public UILabel m_txtBet;
	public Transform m_tfBarrel;
	// Steps the bet through the theme's bet range
	public GameObject m_btnBet;
	public OK2_AwardMsgCtrl AwardMsgCtrl;

	// Banner ID of each award type, -1 for none
	[HideInInspector]
	public int[] m_arrMsgInx = new int[] { -1, -1, -1, -1, -1, -1, -1 };
	[HideInInspector]
	public int BarrelID;
	[HideInInspector]
	public bool isMyFort;
	[HideInInspector]
	public int Credit;
	// Target-list type the shots lock on, -1 for none
	[HideInInspector]
	public int m_iLockType = -1;

	private sbyte m_cGunID;

	public void init(int iBarrelID, bool bMyFort)
	{
		BarrelID = iBarrelID;
		isMyFort = bMyFort;
		m_btnBet.SetActive(bMyFort);
		UIEventListener.Get(m_btnBet).onClick = _onBetClick;
		AwardMsgCtrl.init();
	}

	public void setPlayer(iG06_PlayerInfo info)
	{
		gameObject.SetActive(true);
		m_txtName.text = info.m_vUserName;
		m_cGunID = info.m_cGunID;
		Bet = info.m_iBet;
		Credit = info.m_iCredit;
		_updTxt();
	}

	/// <summary>
	/// Aims at v3To, or at the locked fish when one is on screen, and asks the server for the shot.
	/// </summary>
	public void shoot(Vector3 v3To)
	{
		iG06_BulletInfo bullet = new iG06_BulletInfo();
		bullet.m_iFishSerialID = -1;
		ControlManager.sFishStatus fish;
		if (m_iLockType != -1 && OK2_GlobalResource.Instance.AllFishMgr.getLockFish(m_iLockType, out fish))
		{
			v3To = fish.Position;
			bullet.m_iFishSerialID = fish.SerialID;
		}
		Vector3 v3From = transform.localPosition;
		m_tfBarrel.localEulerAngles = new Vector3(0f, 0f, Mathf.Atan2(v3From.x - v3To.x, v3To.y - v3From.y) * Mathf.Rad2Deg);

		bullet.m_cPlayerID = (sbyte)BarrelID;
		bullet.m_cGunID = m_cGunID;
		bullet.m_iBet = Bet;
		bullet.m_cSetLastFishID = OK2_GameData.Instance.m_cSetLastFishID;
		bullet.m_iLocationX = (int)v3To.x;
		bullet.m_iLocationY = (int)v3To.y;
		bullet.m_iStartLocationX = (int)v3From.x;
		bullet.m_iStartLocationY = (int)v3From.y;
		OK2_Join_Send.Instance.Send_Shoot(bullet);
	}

	public void onShootAck(int credit, iG06_BulletInfo bullet)
	{
		Credit = credit;
		_updTxt();
		Transform tfBullet = OK2_PoolMgr.Instance.CreateBullet(bullet.m_cGunID, transform.localPosition);
		if (tfBullet != null)
			tfBullet.GetComponent<OK2_bulletHnd>().shoot(bullet);
	}

	public void addWin(int win)
	{
		Credit += win;
		_updTxt();
	}

	private void _onBetClick(GameObject go)
	{
		List<int> range = OK2_GameData.Instance.m_sThemeSetting.m_vecCreditBetRange;
		Bet = range[(range.IndexOf(Bet) + 1) % range.Count];
		_updTxt();
	}

	private void _updTxt()
	{
		m_txtCredit.text = iG_RatioCtrl.Instance.CreditToCent(Credit) + string.Empty;
		m_txtBet.text = iG_RatioCtrl.Instance.CreditToCent(Bet) + string.Empty;
	}
}
