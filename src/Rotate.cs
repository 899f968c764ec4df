/*
 * Spins the object about the rotation axis at speed degrees per second and restores its enabled
 * orientation when disabled.
 */
using UnityEngine;

public class Rotate : MonoBehaviour 
{
	public Vector3 rotation;
	public float speed;

	private Vector3 originalRotation;

	void OnEnable()
	{
		originalRotation = transform.eulerAngles;
	}

	void OnDisable()
	{
		transform.eulerAngles = originalRotation;
	}

	void Update()
	{
		transform.Rotate(rotation, speed * Time.deltaTime);
	}
}
