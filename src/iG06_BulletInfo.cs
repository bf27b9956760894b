/*
 * Describes one bullet, used as the body of the shot reply and in the bullet-update list.
 * GetObjectData writes all thirteen fields in order, mixing sbyte and int, so reader and writer
 * must agree exactly.
 */
using UnityEngine;
using System;
using System.Linq.Expressions;
using Gt2.Common;
using Gt2.Serialization;

/*
 * 發射子彈時的資訊
 * */
public class iG06_BulletInfo : Serializable {
	// 子彈隸屬玩家ID
	public sbyte			m_cPlayerID;
	// 子彈隸屬砲管ID
	public sbyte			m_cGunID;
	// 子彈金額
	public int				m_iBet;
	// 設定最後一次魚的ID
	public sbyte			m_cSetLastFishID;
	// 鎖定魚的SID
	public int				m_iFishSerialID;
	// 子彈射出座標X
	public int				m_iLocationX;
	// 子彈射出座標Y
	public int				m_iLocationY;
	// 子彈編號
	public int				m_iBulletID;
	// 子彈屬性
	public sbyte			m_cBulletProperty;
	// 子彈射出起始點X(砲座)
	public int				m_iStartLocationX;
	// 子彈射出起始點Y(砲座)
	public int				m_iStartLocationY;
	// 螃蟹使用變數，第一次用的時候會自動分配子彈去取得這次子彈的所有邊
	public sbyte			m_cCrabUseNumber;
	// 螃蟹剩餘次數
	public int				m_iCrabLastTimes;
	
	/// <summary>
	/// Leaves every field at its default, so any field a sender skips goes out as 0, as
	/// m_iCrabLastTimes does in the shot reply and the start location does in bullet updates.
	/// </summary>
	public iG06_BulletInfo() {
		
	}

	public void GetObjectData(SerializationInfo info) {
		info.AddValue<sbyte>(	() =>  this.m_cPlayerID);
		info.AddValue<sbyte>(	() =>  this.m_cGunID);
		info.AddValue<int>(		() =>  this.m_iBet);
		// Sent as an sbyte, so a last-fish ID must fit in -128 to 127; the local server uses 23
		// and 24.
		info.AddValue<sbyte>(	() =>  this.m_cSetLastFishID);
		info.AddValue<int>(		() =>  this.m_iFishSerialID);
	
	
		info.AddValue<int>(		() =>  this.m_iLocationX);
		info.AddValue<int>(		() =>  this.m_iLocationY);
		info.AddValue<int>(		() =>  this.m_iBulletID);
		info.AddValue<sbyte>(	() =>  this.m_cBulletProperty);
		
		info.AddValue<int>(		() =>  this.m_iStartLocationX);
		info.AddValue<int>(		() =>  this.m_iStartLocationY);
		info.AddValue<sbyte>(	() =>  this.m_cCrabUseNumber);
		info.AddValue<int>(		() =>  this.m_iCrabLastTimes);
	}
	
	/// <summary>
	/// Builds multi-line debug text of every field.
	/// </summary>
	public string toString() {
		return 
				"\n" + "===== 目前的子彈發射狀態 =====" + "\n" + 
				"子彈隸屬玩家ID = " + this.m_cPlayerID + "\n" + 
				"子彈隸屬砲管ID = " + this.m_cGunID + "\n" + 
				"子彈金額 = " + this.m_iBet + "\n" + 
				"設定最後一次魚的ID = " + this.m_cSetLastFishID + "\n" + 
				"鎖定魚的SID = " + this.m_iFishSerialID + "\n" + 
				"子彈射出座標X = " + this.m_iLocationX + "\n" + 
				"子彈射出座標Y = " + this.m_iLocationY + "\n" + 
				"子彈編號 = " + this.m_iBulletID + "\n" + 
				"子彈屬性 = " + this.m_cBulletProperty + "\n" + 
				"子彈射出起始點座標X = " + this.m_iStartLocationX + "\n" + 
				"子彈射出起始點座標Y = " + this.m_iStartLocationY + "\n" + 
				"螃蟹使用變數 = " + this.m_cCrabUseNumber + "\n" + 
				"螃蟹剩餘次數 = " + this.m_iCrabLastTimes;
	}
}
