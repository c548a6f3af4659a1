/*
 * Places an object against the screen edges when it starts, using the world point under the
 * screen's bottom-left corner. Off-scene sides sit beyond an edge by the object's x distance from
 * the delta object.
 */
using UnityEngine;

public class c_border : MonoBehaviour {

	public enum borderSide
	{
		left,
		right,
		center,
		leftOffScene,
		rightOffScene
	}

	public borderSide me_side;
	public GameObject delta;

	float           deltaX;
	float 			m_left;
	float 			m_right;

	void 	Start () 
	{			
		Vector3 vec = Camera.main.ScreenToWorldPoint (Vector3.zero);
		m_left = vec.x;
		// The right edge mirrors the left, which holds only when the camera is centered on x 0.
		m_right = -m_left;
		deltaX = Mathf.Abs (gameObject.transform.position.x - delta.transform.position.x);

		if (me_side == borderSide.left) 
		{
			transform.position = new Vector3 (vec.x, transform.position.y, transform.position.z);
		}
		else 
		{
			transform.position = new Vector3 (vec.x *(-1f), transform.position.y, transform.position.z);
		}

		// These checks run after the left/right step, so center and the off-scene sides overwrite
		// the x it set; center also takes the corner's y.
		if (me_side == borderSide.center) 
		{
			transform.position = new Vector3 (vec.x, vec.y, transform.position.z);
		}

		if (me_side == borderSide.leftOffScene) 
		{
			transform.position = new Vector3 (m_left - deltaX, transform.position.y, transform.position.z);
		}

		if(me_side == borderSide.rightOffScene)
		{
			transform.position = new Vector3(m_right + deltaX, transform.position.y,transform.position.z);
		}
	}
}
