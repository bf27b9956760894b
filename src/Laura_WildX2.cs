/*
 * Blinks the x2 markers on the cells flagged in Laura_LineNumberShow.wildx2 by swapping child 0
 * and child 1 every 0.3 s while m_bContinue is true.
 */
using UnityEngine;
using System.Collections;

public class Laura_WildX2 : MonoBehaviour 
{
	/// <summary>
	/// Each marker needs at least two children for the two blink frames.
	/// </summary>
	public GameObject[] X2 = new GameObject[15];
	public bool m_bContinue = false;

	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{

	}

	public System.Collections.IEnumerator ContinueShow()
	{
		// Clearing m_bContinue ends the loop only at the end of the current 0.6 s cycle.
		while (m_bContinue)
		{
			for (int i = 0; i < 15; i++)
			{
				if (Laura_LineNumberShow.wildx2[i] == 1)
				{
					X2[i].transform.GetChild(0).gameObject.SetActive(true);
					X2[i].transform.GetChild(1).gameObject.SetActive(false);
				}
			}

			yield return new WaitForSeconds(0.3f);
			
			for (int i = 0; i < 15; i++)
			{
				if (Laura_LineNumberShow.wildx2[i] == 1)
				{
					X2[i].transform.GetChild(0).gameObject.SetActive(false);
					X2[i].transform.GetChild(1).gameObject.SetActive(true);
				}
			}

			yield return new WaitForSeconds(0.3f);
		}

		// Cleanup hides both children of all 15 markers, flagged or not.
		if (!m_bContinue)
		{
			for (int i = 0; i < 15; i++)
			{
				X2[i].transform.GetChild(0).gameObject.SetActive(false);
				X2[i].transform.GetChild(1).gameObject.SetActive(false);
			}
		}
	}
}
