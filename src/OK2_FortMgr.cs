using UnityEngine;

/// <summary>
/// The forts (cannons) of the room; myFort is the local player's.
/// </summary>
public class OK2_FortMgr : MonoBehaviour
{
	public OK2_fortHnd myFort;
}
