using UnityEngine;

/// <summary>
/// Jiggles the object around where it was when StartShake was called, with the strength dropping to
/// zero over shakeLength.
/// </summary>
public class Shake : MonoBehaviour 
{
	public float maxShapeDistance = 30f;

	private Vector3 originalPosition;
	private float currentShakeAmmount;
	private float currentShakelength;
	public float shakeLength = 0.25f;
	public float shakeAmmount = 0.2f;
	public float shakeDecreaseFactor = 1;

	// Use this for initialization
	void Start () 
	{
		originalPosition = transform.position;
		currentShakeAmmount = 0f;
		currentShakelength = 0f;
	}

	// Update is called once per frame
	void Update () 
	{
		// Frames with timeScale 0 end the shake instead of holding it.
		if (currentShakelength > 0f && Time.timeScale != 0)
		{
			transform.position = originalPosition + Random.insideUnitSphere * currentShakeAmmount;

			// Falls by shakeAmmount over shakeLength seconds: 0.2 over 0.25 s is 0.8 per second.
			currentShakeAmmount -= (shakeAmmount / (shakeLength)) * Time.deltaTime;
			currentShakelength -= Time.deltaTime * shakeDecreaseFactor;

			// The object goes back where it was once the shake ends.
			if (currentShakelength <= 0f)
				transform.position = originalPosition;
		}
		else
		{
			currentShakelength = 0f;
		}
	}

	public void StartShake()
	{
		currentShakeAmmount = shakeAmmount;
		currentShakelength = shakeLength;
		// The anchor is taken again on each shake so an object that has moved shakes where it now
		// is.
		originalPosition = transform.position;
	}
}
