/*
 * Adds speed to the position every frame, so speed is in units per frame, not per second.
 */
using UnityEngine;

public class StaticMovement :MonoBehaviour 
{
	public Vector3 speed;

	private Vector3 thisPos;

	void Start()
	{
		thisPos = transform.position;
	}

	void Update () 
	{
		thisPos += speed;

		transform.position = thisPos;
	}
}
