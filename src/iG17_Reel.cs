using System.Collections.Generic;
using Gt2.Serialization;

/// <summary>
/// One reel's strip of symbol ids.
/// </summary>
public class iG17_Reel : Serializable {
	public List<int>	Reel	= new List<int>();

	public void GetObjectData(SerializationInfo info) {
		info.AddValue<List<int>>(	() => this.Reel);
	}
}
