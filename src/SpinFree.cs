using UnityEngine;

public class SpinFree : MonoBehaviour
{

	public float speed = 10.0f; //spin speed
	
	
	//tooltips appear when you hover over this in the Unity Editor!

	[Tooltip("Spin: Yes or No")]
	public bool spin = false; //spin yes or no

	[Tooltip("Spin the parent object instead of the object this script is attached to")]
	public bool spinParent = false; //spin parent object instead of current

	[HideInInspector]
	public bool clockwise = true; //direction is clockwise
	
	[HideInInspector]
	public float direction = 1.0f; //spin direction
	
	[HideInInspector]
	public float directionChangeSpeed = 2.0f; //direction change speed

	void Update()
	{	//calculate direction
		// Direction eases back up to 1; with directionChangeSpeed 2 it rises one unit per second.
		if(direction < 1.0f){
			direction+= ((Time.deltaTime) / (directionChangeSpeed / 2));
		}
		//if spin is on
		if(spin)
		{	
			if (clockwise) //if spin clockwise
			{	//spin parent instead
				if(spinParent){
					// Needs a parent; with none, transform.parent is null and this throws.
					transform.parent.transform.Rotate(Vector3.up, speed*direction * Time.deltaTime);
				}else{	//spin current object
					transform.Rotate(Vector3.up, speed*direction * Time.deltaTime);
				}
				//vvv same thing but spin is counter clockwise
			}else{	//spin parent instead
				if(spinParent){
					// Counter-clockwise is the same rotation about the negated up axis.
					transform.parent.transform.Rotate(-Vector3.up, speed*direction * Time.deltaTime);
				}else{	//spin current object
					transform.Rotate(-Vector3.up, speed*direction * Time.deltaTime);
				}
			}
		}
	}
}
