/*
 * Moves a player object side to side along one chosen axis from touch input, tilts it in
 * proportion to its speed and bobs it along another axis. Each frame Update sets a target speed
 * from input and eases the current speed toward it. It then derives tilt and bob from that speed
 * and writes them through ApplyMovement, ApplyRotation and ApplyAnimation, in that order. Movement
 * and animation share the cached position field, so when both use the same axis the bob value
 * replaces the movement on it. EventManager events turn controls on and off and Reset restores the
 * starting state, while FlyUp raises the bob baseline through a coroutine.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HorizontalMovingPlayer : MonoBehaviour, iUpgradeable
{
	public enum PlayerMovementAxis
	{
		X,
		Y,
		Z
	}

	[Header("Axis settings")]
	public PlayerMovementAxis playerAxis;
	public PlayerMovementAxis tiltingAxis;
	public PlayerMovementAxis animationAxis;

	[Header("Speed specific settings")]
	public float playerSpeed;
	public float playerSpeedMaxDelta;

	[Header("Position specific settings")]
	public float blockPositionAt;
	public float swapPositionAt;

	[Header("Rotation specific settings")]
	public float maxTilting;

	[Header("Animation specific settings")]
	public float animationRate;
	public float animationHeight;

	[Header("Flying up settings")]
	public float verticalOffset;
	public float transitionTime;
	public float holdTime;

	[Header("Renderers")]
	public List<Renderer> renderers;
	public Transform shadow;

	private Vector3 position;
	private Vector3 rotation;
	private Vector3 startingPosition;
	private Vector3 startingRotation;
	private float targetSpeed;
	private float currentSpeed;
	private float currentRotation;
	private float animationPos;
	private float animationOffset;
	private bool canMove;

	// Use this for initialization
	void Start() 
	{
		EventManager.StartListening (EventManager.EventTypes.StartGame, EnableControls);
		EventManager.StartListening (EventManager.EventTypes.GameOver, DisableControls);
		EventManager.StartListening (EventManager.EventTypes.Reset, Reset);
		EventManager.StartListening (EventManager.EventTypes.Revive, EnableControls);

		position = transform.position;
		// The starting Euler angles are fixed here rather than read from the transform.
		// ApplyRotation adds tilt only on the tilt axis, so the other two components keep these
		// values.
		rotation = new Vector3 (270, 0, 90);

		animationOffset = 0f;

		startingPosition = position;
		startingRotation = rotation;

		canMove = false;
	}
	
	// Update is called once per frame
	void Update() 
	{
		if (canMove)
		{
			ScanForInput ();
		}
		else
		{
			// With no controls the target is zero, so the player coasts to a stop at
			// playerSpeedMaxDelta per frame instead of halting at once.
			targetSpeed = 0;
		}

		// The change is capped per frame, not per second. For example, a maxDelta of 0.5 with
		// playerSpeed 5 reaches full speed in 10 frames.
		currentSpeed = Mathf.MoveTowards (currentSpeed, targetSpeed, playerSpeedMaxDelta); 

		// Tilt grows linearly with speed, and Lerp clamps its factor to 0..1, so speeds beyond
		// playerSpeed still tilt only maxTilting. For example, speed -2.5 of 5 with maxTilting 20
		// gives 10, which is negated below to -10.
		currentRotation = Mathf.Lerp (0, maxTilting, Mathf.Abs(currentSpeed) / playerSpeed);
		// The bob swings animationHeight/2 either side of animationOffset, and FlyUpCoroutine
		// raises that offset.
		animationPos = Mathf.Sin (Time.time * animationRate) * animationHeight / 2 + animationOffset;

		if (currentSpeed < 0)
			currentRotation *= -1;

		ApplyMovement ();
		ApplyRotation ();
		ApplyAnimation ();
	}

	public void FlyUp()
	{
		StartCoroutine ("FlyUpCoroutine");
	}

	/// <summary>
	/// The shop's upgrade for this skin: how long the fly-up holds.
	/// </summary>
	public void Upgrade(float value)
	{
		// This takes effect at the next hold, because the coroutine reads holdTime only when it
		// reaches the wait.
		holdTime = value;
	}

	public void Crashed()
	{
		// This hides the renderers but leaves canMove as it is; controls stop only through the
		// GameOver event.
		DisableRenderers ();
	}

	void ScanForInput()
	{
		if (Input.touchCount > 0)
		{
			Touch thisTouch = Input.touches [0];
			// Only the first touch counts. A touch on the left half, or exactly at the middle,
			// steers in the negative direction.
			if (thisTouch.position.x <= Screen.width / 2)
			{
				targetSpeed = -playerSpeed;
			}
			else
			{
				targetSpeed = playerSpeed;
			}
		}
		else
		{
			targetSpeed = 0;
		}
	}

	/// <summary>
	/// The moved coordinate is clamped to ±blockPositionAt, then, if it lies beyond
	/// ±swapPositionAt, it wraps to the other side at 95% of its distance. For example, with
	/// swapPositionAt 3, an x of 3.2 becomes -3.04. The wrap can only happen when swapPositionAt is
	/// below blockPositionAt, since otherwise the clamp keeps the value inside.
	/// </summary>
	void ApplyMovement()
	{
		if (playerAxis == PlayerMovementAxis.X)
		{
			position.x += (currentSpeed) * Time.deltaTime;

			if (position.x < -blockPositionAt)
			{
				position.x = -blockPositionAt;
			}
			else if (position.x > blockPositionAt)
			{
				position.x = blockPositionAt;
			}

			if (position.x < -swapPositionAt || position.x > swapPositionAt)
				position.x *= -0.95f;
		}
		else if (playerAxis == PlayerMovementAxis.Y)
		{
			position.y += (currentSpeed) * Time.deltaTime;

			if (position.y < -blockPositionAt)
			{
				position.y = -blockPositionAt;
			}
			else if (position.y > blockPositionAt)
			{
				position.y = blockPositionAt;
			}

			if (position.y < -swapPositionAt || position.y > swapPositionAt)
				position.y *= -0.95f;
		}
		else if (playerAxis == PlayerMovementAxis.Z)
		{
			position.z += (currentSpeed) * Time.deltaTime;

			if (position.z < -blockPositionAt)
			{
				position.z = -blockPositionAt;
			}
			else if (position.z > blockPositionAt)
			{
				position.z = blockPositionAt;
			}

			if (position.z < -swapPositionAt || position.z > swapPositionAt)
				position.z *= -0.95f;
		}

		transform.position = position;
	}

	void ApplyRotation()
	{
		if (tiltingAxis == PlayerMovementAxis.X)
		{
			rotation.x =  startingRotation.x + currentRotation;
		}
		else if (tiltingAxis == PlayerMovementAxis.Y)
		{
			rotation.y = startingRotation.y + currentRotation;
		}
		else if (tiltingAxis == PlayerMovementAxis.Z)
		{
			rotation.z = startingRotation.z + currentRotation;
		}

		transform.eulerAngles = rotation;
		// The shadow copies the full rotation, not only the tilt.
		shadow.eulerAngles = rotation;
	}

	void ApplyAnimation()
	{
		if (animationAxis == PlayerMovementAxis.X)
		{
			position.x = startingPosition.x + animationPos;
		}
		else if (animationAxis == PlayerMovementAxis.Y)
		{
			position.y = startingPosition.y + animationPos;

		}
		else if (animationAxis == PlayerMovementAxis.Z)
		{
			position.z = startingPosition.z + animationPos;
		}

		transform.position = position;
	}

	void EnableControls()
	{
		canMove = true;
	}

	void DisableControls()
	{
		canMove = false;
	}

	void EnableRenderers()
	{
		foreach (Renderer r in renderers)
		{
			r.enabled = true;
		}
	}

	void DisableRenderers()
	{
		foreach (Renderer r in renderers)
		{
			r.enabled = false;
		}
	}

	/// <summary>
	/// Zeroing currentSpeed also levels the tilt, because the next Update derives a rotation of
	/// zero from it. StopCoroutine with a string stops only what was started with that string,
	/// which FlyUp uses.
	/// </summary>
	void Reset()
	{
		canMove = false;
		transform.position = startingPosition;
		position = startingPosition;
		EnableRenderers();

		currentSpeed = 0f;
		targetSpeed = 0f;

		animationOffset = 0f;

		StopCoroutine ("FlyUpCoroutine");
	}

	/// <summary>
	/// Eases animationOffset from 0 to verticalOffset over transitionTime seconds, waits holdTime,
	/// then eases it back to 0. On the last frame t can pass 1, but SmoothStep clamps it, so the
	/// offset ends exactly on its target.
	/// </summary>
	IEnumerator FlyUpCoroutine()
	{
		// Fly up
		float t = 0.0f;
		// The rate is 1 over the total transition time, meaning it will increase t by 1 in transitionTime seconds.
		float rate = 1.0f / transitionTime;

		while (t  < 1.0) 
		{
			// Increment our Timer based on deltaTime and our calculated rate.
			t += Time.deltaTime * rate;

			animationOffset = Mathf.SmoothStep(0, verticalOffset, t);

			yield return 0;
		}

		yield return new WaitForSeconds (holdTime);

		// Return to the ground
		t = 0.0f;
		// The rate is 1 over the total transition time, meaning it will increase t by 1 in transitionTime seconds.
		rate = 1.0f / transitionTime;

		while (t  < 1.0) 
		{
			// Increment our Timer based on deltaTime and our calculated rate.
			t += Time.deltaTime * rate;

			animationOffset = Mathf.SmoothStep(verticalOffset, 0, t);

			yield return 0;
		}
	}

}
