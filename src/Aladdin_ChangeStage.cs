using UnityEngine;

/// <summary>
/// Swaps the main game's stage for the free game's and back.
/// </summary>
public class Aladdin_ChangeStage : MonoBehaviour
{
	public GameObject m_goMainStage;
	public GameObject m_goFreeStage;

	public void ToFreeStage(bool free)
	{
		m_goMainStage.SetActive(!free);
		m_goFreeStage.SetActive(free);
	}
}
