/*
 * Shows or hides one pay line's game object.
 */
using UnityEngine;

namespace DraraLio
{
	public class LineCtl : MonoBehaviour
	{
		public void Show(bool beShow)
		{
			gameObject.SetActive(beShow);
		}
	}
}
