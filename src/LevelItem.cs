/*
 * A pooled level object that, when collected, hides its renderers, turns off its colliders and
 * plays a particle. On disable it restores whichever transform values and components its flags
 * select. Awake caches the starting transform and renames the object, so each reset returns it to
 * the state it had when first loaded.
 */
using UnityEngine;

public class LevelItem : MonoBehaviour
{
	public string itemName;
	public Renderer[] renderers;
	public Collider[] colliders;
	public bool resetColliders = true;

	[Header("On Disable:")]
	public bool resetLocalPosition;
	public bool resetScale;
	public bool resetRotation;
	public bool resetRenderers;

	[Header("On Collect:")]
	public bool disableRenderers;
	public bool disableCollides = true;
	public ParticleSystem collectParticle;

	private Vector3 localPos;
	private Vector3 localScale;
	private Vector3 localRotation;

	void Awake()
	{
		name = itemName;

		localPos = transform.localPosition;
		localScale = transform.localScale;
		// The rotation is stored in world space through eulerAngles, despite the field name, and
		// OnDisable restores it the same way.
		localRotation = transform.eulerAngles;
	}

	void OnDisable()
	{
		if (resetLocalPosition)
		{
			transform.localPosition = localPos;
		}

		if (resetScale)
		{
			transform.localScale = localScale;
		}

		if (resetRotation)
		{
			transform.eulerAngles = localRotation;
		}

		if (resetRenderers)
		{
			foreach (Renderer r in renderers)
			{
				r.enabled = true;
			}
		}

		if (resetColliders)
		{
			foreach (Collider c in colliders)
			{
				c.enabled = true;
			}
		}

		if (collectParticle != null)
		{
			collectParticle.Stop ();
			collectParticle.Clear ();
		}
	}

	public void Collect()
	{
		if (disableRenderers)
		{
			foreach (Renderer r in renderers)
			{
				r.enabled = false;
			}
		}

		if (disableCollides)
		{
			foreach (Collider c in colliders)
			{
				c.enabled = false;
			}
		}

		if (collectParticle != null)
		{
			collectParticle.Play ();
		}
	}
}
