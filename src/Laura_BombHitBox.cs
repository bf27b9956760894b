using UnityEngine;

/// <summary>
/// The bomb hit boxes over the 15 cells (its children, in cell order): one shows on each cell that the dinosaur
/// bombed into a wild, until the next spin.
/// </summary>
public class Laura_BombHitBox : MonoBehaviour
{
	public void SetActiveTrue(int cell)
	{
		this.transform.GetChild(cell).gameObject.SetActive(true);
	}

	public void SetActiveFalse()
	{
		for (int i = 0; i < 15; i++)
		{
			this.transform.GetChild(i).gameObject.SetActive(false);
		}
	}
}
