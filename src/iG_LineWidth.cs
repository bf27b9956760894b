/*
 * Stores an integer line width on the component, 8 unless changed.
 */
using UnityEngine;

public class iG_LineWidth : MonoBehaviour {

	public int LineWidth = 8;

}
