using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A pooled bullet: flies from its fort towards the shot point, or after its locked fish while that fish is on
/// screen. The first fish it reaches makes it blast: every fish in the blast range goes to the server in a
/// BLAST_REQ. A bullet that leaves the play field without a hit goes back to the pool.
/// </summary>
public class OK2_bulletHnd : MonoBehaviour
{
	public float m_fSpeed = 900f;
	public float m_fHitRange = 40f;
	public float m_fBlastRange = 80f;

	private iG06_BulletInfo m_bulletInfo;
	private Vector3 m_v3Dir;

	public void shoot(iG06_BulletInfo bulletInfo)
	{
		m_bulletInfo = bulletInfo;
		Vector3 v3From = new Vector3(bulletInfo.m_iStartLocationX, bulletInfo.m_iStartLocationY, 0);
		transform.localPosition = v3From;
		m_v3Dir = (new Vector3(bulletInfo.m_iLocationX, bulletInfo.m_iLocationY, 0) - v3From).normalized;
		enabled = true;
	}

	void Update()
	{
		Vector3 pos = transform.localPosition;
		for (int i = 0; m_bulletInfo.m_iFishSerialID != -1 && OK2_GameData.Instance.m_arrFishInfo[i].SerialID != -1; i++)
		{
			if (OK2_GameData.Instance.m_arrFishInfo[i].SerialID == m_bulletInfo.m_iFishSerialID)
				m_v3Dir = (OK2_GameData.Instance.m_arrFishInfo[i].Position - pos).normalized;
		}
		pos += m_v3Dir * m_fSpeed * Time.deltaTime;
		transform.localPosition = pos;
		OK2_GlobalResource.Instance.PathMgr.setDXY(gameObject, pos, pos + m_v3Dir);

		OK2_AllFishMgr AllFishMgr = OK2_GlobalResource.Instance.AllFishMgr;
		if (AllFishMgr.getFishInRange(pos, m_fHitRange).Count > 0)
		{
			List<ControlManager.sFishStatus> vecHit = AllFishMgr.getFishInRange(pos, m_fBlastRange);
			OK2_Join_Send.Instance.Send_Blast(m_bulletInfo.m_cPlayerID, m_bulletInfo.m_iBulletID, m_bulletInfo.m_cBulletProperty, AllFishMgr.makeBlastInfo(vecHit));
			_clear();
		}
		else if (!OK2_GameData.Instance.isInScene(pos, 0))
		{
			_clear();
		}
	}

	private void _clear()
	{
		enabled = false;
		OK2_PoolMgr.Instance.ClearBullet(transform);
	}
}
