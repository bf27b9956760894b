using Gt2.Serialization;

/// <summary>
/// One spot of the bonus map: -1 still covered, 0-4 an animal, 5 the car, 6 a try used.
/// </summary>
public class iG17_BonusItem : Serializable {
	public int	m_iItemIndex	= -1;

	public void GetObjectData(SerializationInfo info) {
		info.AddValue<int>(	() => this.m_iItemIndex);
	}
}
