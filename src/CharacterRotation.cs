/*
 * Spins this object about its vertical axis. A one-finger drag turns it by the horizontal drag;
 * with no touch it idles slowly, so speed 2 gives 0.2 degrees per second.
 */
using UnityEngine;

public class CharacterRotation : MonoBehaviour 
{
	public Transform target;
	public float speed = 2f;
	
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(Input.touchCount>0)
		{
			if(Input.GetTouch(0).phase==TouchPhase.Moved)
			{
				Vector2 deltaTouch = Input.GetTouch(0).deltaPosition;
				transform.Rotate(new Vector3(0, -1*deltaTouch.x* speed*0.8f* Time.deltaTime, 0));
			}
			
		}
		else 	
			transform.Rotate(new Vector3(0, -1*speed*0.1f* Time.deltaTime, 0));

	}
}
