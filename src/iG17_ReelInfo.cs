using System.Collections.Generic;
using Gt2.Serialization;

/// <summary>
/// The main game's five reel strips, in the join data.
/// </summary>
public class iG17_ReelInfo : Serializable {
	public List<iG17_Reel>	m_vecMainGameReel	= new List<iG17_Reel>();

	public void GetObjectData(SerializationInfo info) {
		info.AddValue<List<iG17_Reel>>(	() => this.m_vecMainGameReel);
	}
}
