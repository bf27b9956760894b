using UnityEngine;

/// <summary>
/// One fort (cannon) and its bullet bet.
/// </summary>
public class OK2_fortHnd : MonoBehaviour
{
	public int Bet;
}
