/*
 * Singleton that turns the mouse position into world coordinates through m_Camera, sets z to 0,
 * and divides by the first UIRoot's scale to give UI local units.
 */
using UnityEngine;

public class OK2_TouchMgr : MonoBehaviour {
	
	private static OK2_TouchMgr m_Instance;
	
	public Camera m_Camera;
	
	public static OK2_TouchMgr Instance 
	{ 
		get {
			return m_Instance;
		}
	}
	
	// Use this for initialization
	void Awake() 
	{
		if( m_Camera == null )
		{
			Debug.LogError( "m_Camera is null!" );
		}
		m_Instance=this;
		this.enabled=false;
	}
	
	public Vector3 getMouseWorldPos()
	{
		Vector3 v3Mouse = m_Camera.ScreenToWorldPoint( Input.mousePosition );
		v3Mouse.z = 0;
		// Example: with a UIRoot scale of 0.0025, a world x of 1 becomes 400.
		return v3Mouse / UIRoot.list[ 0 ].transform.localScale.x;
	}

	private void chkDeskopInput()
	{
		float mouseX_Axis = Input.GetAxis("Mouse X");
		float mouseY_Axis = Input.GetAxis("Mouse Y");
		float DEF_THUMB = 6f;
		if( ( mouseX_Axis != 0 || mouseY_Axis != 0 ) )
		{
			if( Input.GetMouseButton(0) ) // 按著左鍵
			{
				Debug.LogWarning( "Mouse Drag mx=" + mouseX_Axis + ", my=" + mouseY_Axis );
			}
		}
	}
}
