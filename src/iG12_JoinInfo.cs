using System.Collections.Generic;
using Gt2.Serialization;

/// <summary>
/// Aladdin's join data: the theme settings, the face to show (15 cells, row by row) and the recover data.
/// </summary>
public class iG12_JoinInfo : Serializable {
	public iG12_ThemeSetting	m_themeSetting	= new iG12_ThemeSetting();
	public List<int>			m_mainReelFace	= new List<int>();
	public iG12_RecoverData		m_recoverData	= new iG12_RecoverData();

	public void GetObjectData(SerializationInfo info) {
		info.AddValue<iG12_ThemeSetting>(	() => this.m_themeSetting);
		info.AddValue<List<int>>(			() => this.m_mainReelFace);
		info.AddValue<iG12_RecoverData>(	() => this.m_recoverData);
	}
}
