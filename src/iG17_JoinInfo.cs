using System.Collections.Generic;
using Gt2.Serialization;

/// <summary>
/// The join data: settings, reel strips, the face shown first, an unfinished round and the JP board.
/// </summary>
public class iG17_JoinInfo : Serializable {
	public iG17_ThemeSetting	m_themeSetting		= new iG17_ThemeSetting();
	public iG17_GameSetting		m_gameSetting		= new iG17_GameSetting();
	public iG17_ReelInfo		m_ReelInfo			= new iG17_ReelInfo();
	public List<int>			m_vecMainReelFace	= new List<int>();
	public iG17_RecoverData		m_recoverData		= new iG17_RecoverData();
	public List<int>			m_curJPBoardValues	= new List<int>();

	public void GetObjectData(SerializationInfo info) {
		info.AddValue<iG17_ThemeSetting>(	() => this.m_themeSetting);
		info.AddValue<iG17_GameSetting>(	() => this.m_gameSetting);
		info.AddValue<iG17_ReelInfo>(		() => this.m_ReelInfo);
		info.AddValue<List<int>>(			() => this.m_vecMainReelFace);
		info.AddValue<iG17_RecoverData>(	() => this.m_recoverData);
		info.AddValue<List<int>>(			() => this.m_curJPBoardValues);
	}
}
