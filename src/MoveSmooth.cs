/*
 * Moves an object back and forth between its enabled position and that position plus
 * movementRange, easing at both ends. PingPong runs on Time.time, so the phase is shared by every
 * object with the same rate rather than starting at zero on enable. Disabling snaps the object
 * back to where it started.
 */
using UnityEngine;

public class MoveSmooth : MonoBehaviour 
{
	public Vector3 movementRange;
	public float rate;

	private Vector3 startingPos;
	private Vector3 position;
	private bool canMove;

	void Update()
	{
		if (canMove)
		{
			position.x = Mathf.SmoothStep(startingPos.x, startingPos.x + movementRange.x, Mathf.PingPong(Time.time * rate, 1));
			position.y = Mathf.SmoothStep(startingPos.y, startingPos.y + movementRange.y, Mathf.PingPong(Time.time * rate, 1));
			position.z = Mathf.SmoothStep(startingPos.z, startingPos.z + movementRange.z, Mathf.PingPong(Time.time * rate, 1));
			transform.position = position;
		}
	}

	void OnEnable()
	{
		// Store the original starting position of this object
		startingPos = transform.position;
		position = startingPos;
		canMove = true;
	}

	void OnDisable()
	{
		canMove = false;
		transform.position = startingPos;
	}
}
